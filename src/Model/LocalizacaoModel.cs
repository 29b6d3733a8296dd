/*
 * Bindable record of a culture with an icon and a display name, both starting as empty strings;
 * every setter goes through BindableBase.SetProperty.
 */
using GarriNix.Classes;
using System.Globalization;

namespace GarriNix.Model
{
    public class LocalizacaoModel : BindableBase
    {
        string _localicone = string.Empty;
        public string LocalIcone { get { return _localicone; } set { SetProperty(ref _localicone, value); } }

        string _localnome = string.Empty;
        public string LocalNome { get { return _localnome; } set { SetProperty(ref _localnome, value); } }

        CultureInfo _cultura;
        public CultureInfo Cultura { get { return _cultura; } set { SetProperty(ref _cultura, value); } }

    }
}

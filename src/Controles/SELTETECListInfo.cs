using Syncfusion.ListView.XForms;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;

namespace GarriNix.Controles
{
    /// <summary>
    /// List view that recomputes item sizes when an item property changes.
    /// </summary>
    public class SELTETECListInfo : SfListView
    {
        protected override void OnPropertyChanging(string propertyName)
        {
            if (propertyName == ItemsSourceProperty.PropertyName && ItemsSource != null)
            {
                // Unhooks the old source before it is replaced, so it no longer triggers resizes.
                if (ItemsSource is INotifyCollectionChanged phones)
                    phones.CollectionChanged -= ItemsSourceCollectionChanged;
            }
            base.OnPropertyChanging(propertyName);
        }

        void ItemsSourceCollectionChanged(object s, EventArgs e)
        {
            (s as ListViewItem).PropertyChanged += Redesenhar;
        }

        void Redesenhar(object sender, PropertyChangedEventArgs e)
        {
            // -1 passed to ForceUpdateItemSize as the item index.
            ForceUpdateItemSize(-1);
        }
    }
}

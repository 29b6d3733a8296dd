/*
 * Bindable row of the UsuarioModel table, holding the user's name, board and export font size. App
 * keeps only the first row. Novo copies every field, as the copy constructor does.
 */
using GarriNix.Classes;
using SQLite;

namespace GarriNix.Model
{
    /// <summary>
    /// The app's user: name, board and the font size of the exported minutes.
    /// </summary>
    public class UsuarioModel : BindableBase
    {
        int _id;
        [PrimaryKey, AutoIncrement]
        public int ID { get { return _id; } set { SetProperty(ref _id, value); } }

        string _nome = string.Empty;
        public string Nome { get { return _nome; } set { SetProperty(ref _nome, value); } }

        string _diretoria = string.Empty;
        public string Diretoria { get { return _diretoria; } set { SetProperty(ref _diretoria, value); } }

        /// <summary>
        /// A user who was never saved exports at size 12.
        /// </summary>
        int _fontetamanho = 12;
        public int FonteTamanho { get { return _fontetamanho; } set { SetProperty(ref _fontetamanho, value); } }

        public UsuarioModel() { }
        public UsuarioModel(UsuarioModel outro) { Novo(outro); }

        public void Novo(UsuarioModel outro)
        {
            // Copying ID lets a saved copy update the stored user rather than add a second row,
            // which App would ignore.
            ID = outro.ID;
            Nome = outro.Nome;
            Diretoria = outro.Diretoria;
            FonteTamanho = outro.FonteTamanho;
        }
    }
}

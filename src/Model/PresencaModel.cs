/*
 * Bindable row of the PresencaModel table: one attendee name tied to a minutes by IDArquivo. Novo
 * copies every stored field, as the copy constructor does.
 */
using GarriNix.Classes;
using SQLite;

namespace GarriNix.Model
{
    /// <summary>
    /// One attendee of a minutes.
    /// </summary>
    public class PresencaModel : BindableBase
    {
        int _id;
        [PrimaryKey, AutoIncrement]
        public int ID { get { return _id; } set { SetProperty(ref _id, value); } }

        int _idarquivo;
        /// <summary>
        /// The ID of the owning ArquivoModel; it is 0 while that minutes has not been inserted.
        /// </summary>
        public int IDArquivo { get { return _idarquivo; } set { SetProperty(ref _idarquivo, value); } }

        string _nome = string.Empty;
        public string Nome { get { return _nome; } set { SetProperty(ref _nome, value); } }

        bool _ativo = true;
        public bool Ativo { get { return _ativo; } set { SetProperty(ref _ativo, value); } }

        public PresencaModel() { }
        public PresencaModel(PresencaModel outro) { Novo(outro); }

        public void Novo(PresencaModel outro)
        {
            ID = outro.ID;
            IDArquivo = outro.IDArquivo;
            Nome = outro.Nome;
            Ativo = outro.Ativo;
        }
    }
}

/*
 * Bindable row of the InformacaoModel table, linked to its minutes by IDArquivo and to its topic
 * by both IDTopico and IndiceTopico. Novo copies every stored field, as the copy constructor does.
 */
using GarriNix.Classes;
using SQLite;

namespace GarriNix.Model
{
    /// <summary>
    /// One note under a topic of a minutes.
    /// </summary>
    public class InformacaoModel : BindableBase
    {
        int _id;
        [PrimaryKey, AutoIncrement]
        public int ID { get { return _id; } set { SetProperty(ref _id, value); } }

        int _idarquivo;
        public int IDArquivo { get { return _idarquivo; } set { SetProperty(ref _idarquivo, value); } }

        int _idtopico;
        public int IDTopico { get { return _idtopico; } set { SetProperty(ref _idtopico, value); } }

        int _indicetopico;
        /// <summary>
        /// Holds the topic's Indice next to its ID, so the note can be placed by number as well as
        /// by key.
        /// </summary>
        public int IndiceTopico { get { return _indicetopico; } set { SetProperty(ref _indicetopico, value); } }

        string _texto = string.Empty;
        public string Texto { get { return _texto; } set { SetProperty(ref _texto, value); } }

        /// <summary>
        /// New notes start active. BancoDados has no delete, so a row is hidden through this flag
        /// rather than removed.
        /// </summary>
        bool _ativo = true;
        public bool Ativo { get { return _ativo; } set { SetProperty(ref _ativo, value); } }

        public InformacaoModel() { }
        public InformacaoModel(InformacaoModel outro) { Novo(outro); }

        public void Novo(InformacaoModel outro)
        {
            // Copying ID means a saved copy updates the same row.
            ID = outro.ID;
            IDArquivo = outro.IDArquivo;
            IDTopico = outro.IDTopico;
            IndiceTopico = outro.IndiceTopico;
            Texto = outro.Texto;
            Ativo = outro.Ativo;
        }
    }
}

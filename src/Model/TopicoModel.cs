/*
 * Bindable row of the TopicoModel table, tied to a minutes by IDArquivo. Novo copies every stored
 * field, as the copy constructor does, but not the TopicoSel flag.
 */
using GarriNix.Classes;
using SQLite;

namespace GarriNix.Model
{
    /// <summary>
    /// One topic of a minutes, numbered by Indice; TopicoSel is screen state and is not stored.
    /// </summary>
    public class TopicoModel : BindableBase
    {
        int _id;
        [PrimaryKey, AutoIncrement]
        public int ID { get { return _id; } set { SetProperty(ref _id, value); } }

        int _idarquivo;
        public int IDArquivo { get { return _idarquivo; } set { SetProperty(ref _idarquivo, value); } }

        int _indice;
        /// <summary>
        /// The topic's number within its minutes. InformacaoModel.IndiceTopico stores this same
        /// number.
        /// </summary>
        public int Indice { get { return _indice; } set { SetProperty(ref _indice, value); } }

        string _texto = string.Empty;
        public string Texto { get { return _texto; } set { SetProperty(ref _texto, value); } }

        bool _ativo = true;
        public bool Ativo { get { return _ativo; } set { SetProperty(ref _ativo, value); } }

        bool _topicosel;
        /// <summary>
        /// [Ignore] keeps it out of the table, so it is false after every load and after Novo.
        /// </summary>
        [Ignore]
        public bool TopicoSel { get { return _topicosel; } set { SetProperty(ref _topicosel, value); } }

        public TopicoModel() { }
        public TopicoModel(TopicoModel outro) { Novo(outro); }

        public void Novo(TopicoModel outro)
        {
            ID = outro.ID;
            IDArquivo = outro.IDArquivo;
            Indice = outro.Indice;
            Texto = outro.Texto;
            Ativo = outro.Ativo;
        }
    }
}

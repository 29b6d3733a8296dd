/*
 * Bindable row of the ArquivoModel table: each setter goes through SetProperty, so bound views
 * update on change. Novo copies every stored field from another instance, and the copy constructor
 * uses it.
 */
using GarriNix.Classes;
using SQLite;
using System;

namespace GarriNix.Model
{
    /// <summary>
    /// One minutes: its name, date ("dd/MM/yyyy"), start and end ("HH:mm"); a new one starts today
    /// at the current time.
    /// </summary>
    public class ArquivoModel : BindableBase
    {
        /// <summary>
        /// Stays 0 until the row is inserted; BancoDados inserts on 0 and updates otherwise, and
        /// the AutoIncrement key is then filled in.
        /// </summary>
        int _id;
        [PrimaryKey, AutoIncrement]
        public int ID { get { return _id; } set { SetProperty(ref _id, value); } }

        string _nome = string.Empty;
        public string Nome { get { return _nome; } set { SetProperty(ref _nome, value); } }

        /// <summary>
        /// These defaults are read when the instance is built, so a new minutes gets the date and
        /// time of its creation, with Inicio equal to Fim. The strings must keep the formats that
        /// CVTStringTODate and CVTStringTOTime parse exactly, or binding them throws.
        /// </summary>
        string _data = DateTime.Today.ToString("dd/MM/yyyy");
        public string Data { get { return _data; } set { SetProperty(ref _data, value); } }

        string _inicio = DateTime.Now.ToString("HH:mm");
        public string Inicio { get { return _inicio; } set { SetProperty(ref _inicio, value); } }

        string _fim = DateTime.Now.ToString("HH:mm");
        public string Fim { get { return _fim; } set { SetProperty(ref _fim, value); } }

        bool _ativo = true;
        public bool Ativo { get { return _ativo; } set { SetProperty(ref _ativo, value); } }

        public ArquivoModel() { }
        public ArquivoModel(ArquivoModel outro) { Novo(outro); }

        public void Novo(ArquivoModel outro)
        {
            // ID is copied too, so saving the copy updates the source's row instead of adding one.
            ID = outro.ID;
            Nome = outro.Nome;
            Data = outro.Data;
            Inicio = outro.Inicio;
            Fim = outro.Fim;
            Ativo = outro.Ativo;
        }
    }
}

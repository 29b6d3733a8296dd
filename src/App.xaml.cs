/*
 * Starts the app: the constructor opens the SQLite file in local application data and shows Home
 * inside a NavigationPage, and OnStart replaces the static lists with every stored row of each
 * table before sending "HomeVMInicio". These statics are the state held for the whole app. A
 * listener should read them only after that message. Until then they hold empty lists and a blank
 * UsuarioModel.
 */
using GarriNix.Classes;
using GarriNix.Model;
using GarriNix.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarriNix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        #region Propriedades
        public static NavigationService Navigation { get; } = new NavigationService();
        public static BancoDados BancoArquivos { get; private set; }
        /// <summary>
        /// Each list holds every row of its table, inactive ones included. OnStart assigns a new
        /// list, so a reference taken before it keeps the old, empty one.
        /// </summary>
        public static List<ArquivoModel> Arquivos { get; private set; } = new List<ArquivoModel>();
        public static List<PresencaModel> ArquivoPresencas { get; private set; } = new List<PresencaModel>();
        public static List<TopicoModel> ArquivoTopicos { get; private set; } = new List<TopicoModel>();
        public static List<InformacaoModel> ArquivoInformacoes { get; private set; } = new List<InformacaoModel>();
        /// <summary>
        /// Public setter, unlike the lists, so the current user can be swapped as a whole.
        /// </summary>
        public static UsuarioModel Usuario { get; set; } = new UsuarioModel();
        #endregion

        public App()
        {
            InitializeComponent();
            DependencyService.Register<IDialogService, DialogService>();
            // BancoDados waits for its tables to be created, so construction blocks until the file
            // is ready.
            BancoArquivos = new BancoDados(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GarriNix.db3"));
            MainPage = new NavigationPage(new Home());

            // Texts are read when a page is built, so a new language needs the Home page built again.
            MessagingCenter.Subscribe<string>(this, "RestartPage", (sender) => MainPage = new NavigationPage(new Home()));
        }

        /// <summary>
        /// Loads the stored minutes, their rows and the user, then tells HomeVM to show them.
        /// </summary>
        protected override async void OnStart()
        {
            Arquivos = await BancoArquivos.ListarAsync<ArquivoModel>();
            ArquivoPresencas = await BancoArquivos.ListarAsync<PresencaModel>();
            ArquivoTopicos = await BancoArquivos.ListarAsync<TopicoModel>();
            ArquivoInformacoes = await BancoArquivos.ListarAsync<InformacaoModel>();
            // Only the first stored user is used. With no row, a blank UsuarioModel with ID 0 is
            // kept, and BancoDados would insert it when it is saved.
            Usuario = (await BancoArquivos.ListarAsync<UsuarioModel>()).FirstOrDefault() ?? new UsuarioModel();

            // The default is written only when the key is absent, so a font family already chosen
            // survives later starts.
            if (!Properties.ContainsKey("FamiliaFonte"))
            {
                Properties["FamiliaFonte"] = "Times New Roman";
            }
            MessagingCenter.Send(this, "HomeVMInicio");
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GarriNix.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarriNix.Tests
{
    /// <summary>
    /// Starts the real App on the host stand-in over a fresh data and documents folder, as
    /// Android's MainActivity does, and lets a test use its pages as a user would.
    /// </summary>
    public abstract class AppTeste : IDisposable
    {
        protected readonly string Pasta = Directory.CreateTempSubdirectory("garrinix").FullName;
        protected readonly FormsAppCompatActivity Atividade = new FormsAppCompatActivity();

        protected AppTeste()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Pasta, "dados"));
            Environment.SetEnvironmentVariable("HOME", Pasta);
            Forms.Init();
            Forms.Answers.Clear();
            Forms.OpenAlerts.Clear();
        }

        public void Dispose() => Directory.Delete(Pasta, true);

        protected HomeVM Home => (HomeVM)Application.Current.Resources["HomeVM"];
        protected AtaVM Ata => (AtaVM)Application.Current.Resources["AtaVM"];
        protected Page Pagina => ((NavigationPage)Application.Current.MainPage).CurrentPage;

        /// <summary>
        /// Starts the app and waits until it has loaded the stored data.
        /// </summary>
        protected void Iniciar()
        {
            var iniciado = new ManualResetEventSlim();
            var app = new App();
            MessagingCenter.Subscribe<App>(iniciado, "HomeVMInicio", (sender) => iniciado.Set());
            Atividade.LoadApplication(app);
            Assert.True(iniciado.Wait(10000));
            MessagingCenter.Unsubscribe<App>(iniciado, "HomeVMInicio");
        }

        protected static void Esperar(Func<bool> condicao)
        {
            for (int i = 0; i < 500 && !condicao(); i++)
                Thread.Sleep(20);
            Assert.True(condicao());
        }

        protected static IEnumerable<Element> Elementos(Element raiz) =>
            new[] { raiz }.Concat(((IElementController)raiz).LogicalChildren.SelectMany(Elementos));

        /// <summary>
        /// The views of type T under raiz that the predicate picks.
        /// </summary>
        protected static List<T> Views<T>(Element raiz, Func<T, bool> filtro = null) where T : Element =>
            Elementos(raiz).OfType<T>().Where(v => filtro == null || filtro(v)).ToList();

        /// <summary>
        /// Taps the only button of the page bound to the command (with the parameter, if given).
        /// </summary>
        protected void Tocar(System.Windows.Input.ICommand comando, object parametro = null) =>
            Views<Button>(Pagina, b => b.Command == comando && (parametro == null || Equals(b.CommandParameter, parametro))).Single().SendClicked();

        /// <summary>
        /// Taps a button that asks first, answering the alert with the user's tap.
        /// </summary>
        protected void Responder(bool resposta, System.Windows.Input.ICommand comando, object parametro = null)
        {
            Forms.Answers.Enqueue(resposta);
            Tocar(comando, parametro);
            Esperar(() => Forms.Answers.IsEmpty);
        }
    }
}

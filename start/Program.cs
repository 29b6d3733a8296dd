using System;
using System.Threading;
using GarriNix;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

// Does what Android's MainActivity does: initialises Xamarin.Forms on the host and loads the app,
// then prints the page shown and the minutes that it lists.
var iniciado = new ManualResetEventSlim();
Forms.Init();
var app = new App();
MessagingCenter.Subscribe<App>(iniciado, "HomeVMInicio", (sender) => iniciado.Set());
new FormsAppCompatActivity().LoadApplication(app);
iniciado.Wait();

Page pagina = ((NavigationPage)Application.Current.MainPage).CurrentPage;
HomeVM home = (HomeVM)pagina.BindingContext;
Console.WriteLine($"Page: {pagina.GetType().Name}");
Console.WriteLine($"Minutes: {home.ListaArquivos.Count}");
foreach (var arquivo in home.ListaArquivos)
    Console.WriteLine($"  {arquivo.Nome}  {arquivo.Data} {arquivo.Inicio}-{arquivo.Fim}");

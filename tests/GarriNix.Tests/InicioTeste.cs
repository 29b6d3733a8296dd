/*
 * Seeds the app's database file with an active record, an inactive one and a user, starts the app,
 * then checks that the home page lists only the active record and loads the user and default font.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarriNix.Classes;
using GarriNix.Controles;
using GarriNix.Model;
using Xamarin.Forms;
using Xunit;

namespace GarriNix.Tests
{
    public class InicioTeste : AppTeste
    {
        [Fact]
        public async Task HomeListsTheActiveStoredMinutes()
        {
            var banco = new BancoDados(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GarriNix.db3"));
            // Ativo keeps its default here, so the test relies on that default counting as active.
            await banco.SaveArquivoAsync(new ArquivoModel { Nome = "Finanças 05/03/2024" });
            await banco.SaveArquivoAsync(new ArquivoModel { Nome = "Antiga", Ativo = false });
            await banco.SaveUsuarioAsync(new UsuarioModel { Nome = "Ana", Diretoria = "Finanças" });

            Iniciar();

            Assert.IsType<Home>(Pagina);
            Esperar(() => Views<ClickButton>(Pagina, b => b.Text == "Finanças 05/03/2024").Count == 1);
            // This runs after the wait, so the inactive record had the same chance to appear.
            Assert.Empty(Views<ClickButton>(Pagina, b => b.Text == "Antiga"));
            Assert.Equal("Finanças", Home.Usuario.Diretoria);
            Assert.Equal("Times New Roman", Home.FonteSelecionada);
        }
    }
}

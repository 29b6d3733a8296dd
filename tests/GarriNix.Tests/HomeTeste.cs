/*
 * Checks the Home page: settings, the about links, the language choice, opening a stored minutes,
 * and exporting one to Word and PDF. The opening and export tests first write rows straight into
 * the app's database with Semear, before Iniciar starts the app, so the app loads them at start.
 * Inactive rows and a second minutes are seeded so the tests can show they are left out. Exports
 * are checked by reading the file written to Documents under the test folder and by the activity
 * started with that file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using GarriNix.Classes;
using GarriNix.Model;
using GarriNix.Views;
using Xamarin.Forms;
using Xunit;

namespace GarriNix.Tests
{
    public class HomeTeste : AppTeste
    {
        /// <summary>
        /// AppTeste points HOME at Pasta, and the exported files are expected in the Documents
        /// folder under it.
        /// </summary>
        string Documentos => Path.Combine(Pasta, "Documents");

        /// <summary>
        /// Stores the user and two minutes: "Finanças 05/03/2024" with two topics with notes and
        /// two attendees, beside a topic with no notes and an attendee removed before saving; and "Outra".
        /// </summary>
        async Task Semear()
        {
            // The database file must be the one the app opens, under the XDG_DATA_HOME that
            // AppTeste sets. Seeding runs before Iniciar so the app reads the rows when it starts.
            var banco = new BancoDados(Path.Combine(Pasta, "dados", "GarriNix.db3"));
            await banco.SaveUsuarioAsync(new UsuarioModel { Nome = "Ana", Diretoria = "Finanças", FonteTamanho = 14 });
            var ata = new ArquivoModel { Nome = "Finanças 05/03/2024", Data = "05/03/2024", Inicio = "09:30", Fim = "11:05" };
            var outra = new ArquivoModel { Nome = "Outra" };
            // Saving is expected to give each minutes its ID, which the attendee, topic and note
            // rows then use as IDArquivo.
            await banco.SaveArquivoAsync(ata);
            await banco.SaveArquivoAsync(outra);
            foreach (var (nome, ativo, arquivo) in new[] { ("Ana", true, ata), ("Rui", false, ata), ("Eva", true, ata), ("Zé", true, outra) })
                await banco.SavePresencaAsync(new PresencaModel { IDArquivo = arquivo.ID, Nome = nome, Ativo = ativo });
            // The indices run on across both minutes: Orçamento 1, Cancelado 2, Eventos 3, Alheio
            // 4. The opening test still expects Finanças's active topics to be shown as 1 and 2.
            int indice = 0;
            foreach (var (texto, ativo, arquivo) in new[] { ("Orçamento", true, ata), ("Cancelado", false, ata), ("Eventos", true, ata), ("Alheio", true, outra) })
            {
                var topico = new TopicoModel { IDArquivo = arquivo.ID, Indice = ++indice, Texto = texto, Ativo = ativo };
                await banco.SaveTopicoAsync(topico);
                // Only active topics get a note. Each note carries its topic's ID and index.
                if (ativo)
                    await banco.SaveInformacaoAsync(new InformacaoModel { IDArquivo = arquivo.ID, IDTopico = topico.ID, IndiceTopico = topico.Indice, Texto = "Nota de " + texto });
            }
        }

        [Fact]
        public void SettingsAreSavedAndShownAfterARestart()
        {
            Iniciar();
            // SelecaoUsuario toggles the settings panel, so the third tap leaves it open.
            Tocar(Home.SelecaoUsuario);
            var painel = Views<Configuracoes>(Pagina).Single();
            Assert.True(painel.IsVisible);
            Tocar(Home.SelecaoUsuario);
            Assert.False(painel.IsVisible);
            Tocar(Home.SelecaoUsuario);

            var campos = Views<Entry>(painel);
            campos[0].Text = "Ana";
            campos[1].Text = "Finanças";
            // Nine taps up and eleven taps down are more than enough to reach each end. The size
            // is expected to stop at 20 and at 10, and one more step up gives the 11 checked after
            // the restart.
            for (int i = 0; i < 9; i++)
                Tocar(Home.AumentoFonte);
            Assert.Equal(20, Home.Usuario.FonteTamanho);
            for (int i = 0; i < 11; i++)
                Tocar(Home.DiminuicaoFonte);
            Assert.Equal(10, Home.Usuario.FonteTamanho);
            Tocar(Home.AumentoFonte);
            Views<Picker>(painel).Single().SelectedItem = "Arial";
            Tocar(Home.SalvarUsuario);
            // The panel may close only after the save has finished, so the test polls for it.
            Esperar(() => !painel.IsVisible);

            Iniciar();
            painel = Views<Configuracoes>(Pagina).Single();
            Assert.Equal(new[] { "Ana", "Finanças" }, Views<Entry>(painel).Select(e => e.Text));
            // The font size is shown as the text of a Label in the panel.
            Assert.Contains(Views<Label>(painel), l => l.Text == "11");
            Assert.Equal("Arial", Views<Picker>(painel).Single().SelectedItem);
        }

        [Fact]
        public void AboutOpensItsLinks()
        {
            Iniciar();
            Tocar(Home.SelecaoSobre);
            var painel = Views<SobreMim>(Pagina).Single();
            Assert.True(painel.IsVisible);
            Tocar(Home.AberturaInstagram);
            Tocar(Home.AberturaPlayStore);
            // Opened links go nowhere. The host records them in Forms.OpenedUris, in the order
            // they were opened.
            Assert.Equal(new[] { new Uri(Home.InstaPessoalLink), new Uri(Home.PlayStoreLink) }, Forms.OpenedUris);
            Tocar(Home.SalvarSobre);
            Assert.False(painel.IsVisible);
        }

        [Fact]
        public void ChosenLanguageShowsItsTexts()
        {
            Iniciar();
            Tocar(Home.SelecaoLocalizacao);
            Assert.True(Views<Localizacao>(Pagina).Single().IsVisible);
            // List entry 1 gives the English texts and entry 0 the Portuguese ones. Choosing a
            // language closes the chooser.
            Tocar(Home.EscolhaLocalizacao, Home.ListaLocalizacoes[1]);
            Assert.False(Home.LocalizacaoSel);
            Assert.Equal("Create Minutes", Views<Button>(Pagina, b => b.Command == Home.CriacaoAta).Single().Text);

            Tocar(Home.SelecaoLocalizacao);
            Tocar(Home.EscolhaLocalizacao, Home.ListaLocalizacoes[0]);
            Assert.Equal("Criar Ata", Views<Button>(Pagina, b => b.Command == Home.CriacaoAta).Single().Text);
            Tocar(Home.SelecaoLocalizacao);
            Tocar(Home.SalvarLocalizacao);
            Assert.False(Views<Localizacao>(Pagina).Single().IsVisible);

            // The Home page built again still opens the minutes page, whose questions are shown.
            Tocar(Home.CriacaoAta);
            Esperar(() => Pagina is Ata);
            Responder(true, Ata.Voltar);
            Esperar(() => Pagina is Home);
        }

        [Fact]
        public async Task StoredMinutesOpensWithItsOwnRows()
        {
            await Semear();
            Iniciar();
            // The first entry of the Home list is expected to be the seeded Finanças minutes.
            Tocar(Home.SelecaoArquivoElemento, Home.ListaArquivos[0]);
            Esperar(() => Pagina is Ata);
            Assert.Equal("Finanças 05/03/2024", Ata.ArquivoElemento.Nome);
            // The inactive Rui and Cancelado are left out, and the topics stored as 1 and 3 are
            // shown as 1 and 2.
            Assert.Equal(new[] { "Ana", "Eva" }, Ata.ListaPresencasElemento.Select(p => p.Nome));
            Assert.Equal(new[] { "Orçamento", "Eventos" }, Ata.ListaTopicosElemento.Select(t => t.Texto));
            Assert.Equal(new[] { 1, 2 }, Ata.ListaTopicosElemento.Select(t => t.Indice));
            Tocar(Ata.SelecaoTopico, 2);
            // Only the note of the second shown topic, Eventos, appears under it.
            Assert.Equal("Nota de Eventos", Ata.InformacoesElemento.Single().Texto);
        }

        [Fact]
        public async Task WordExportWritesTheMinutes()
        {
            await Semear();
            Iniciar();
            Tocar(Home.GeracaoArquivoWord, Home.ListaArquivos[0]);
            // The file is named after the minutes, with the date's slashes turned into dashes.
            string arquivo = Path.Combine(Documentos, "Finanças 05-03-2024.docx");
            // Waits for both the file and a started activity whose data ends with the file's path,
            // which is the step that opens the export.
            Esperar(() => File.Exists(arquivo) && Android.App.Application.Context.StartedActivities.Any(i => i.Data.ToString().EndsWith(arquivo)));

            using var docx = ZipFile.OpenRead(arquivo);
            string xml = new StreamReader(docx.GetEntry("word/document.xml").Open()).ReadToEnd();
            // Each WordprocessingML text run (w:t) is followed by a bar, so the expected string
            // shows where the runs break.
            string texto = string.Concat(System.Xml.Linq.XDocument.Parse(xml).Descendants().Where(e => e.Name.LocalName == "t").Select(e => e.Value + "|"));
            Assert.Equal("ATA DE REUNIÃO - Finanças|" +
                "Reunião da Organização Exemplo - Núcleo Central - Diretoria Finanças, realizada no dia 05/03/2024 às 09:30 com a presença de Ana, Eva|" +
                "A seguinte pauta foi discutida:|Orçamento:|Nota de Orçamento;|Eventos:|Nota de Eventos;|Finalizada às 11:05. Gerada por Ana.|", texto);
            // The document must hold an embedded picture, Times New Roman, and a size of 36
            // half-points (18 pt). Splitting on a tag and subtracting one counts its uses, so each
            // of list 1 and list 2 must hold two paragraphs.
            Assert.Contains("<a:blip r:embed=", xml);
            Assert.Contains("w:ascii=\"Times New Roman\"", xml);
            Assert.Contains("<w:sz w:val=\"36\" />", xml);
            Assert.Equal(2, xml.Split("<w:numId w:val=\"2\" />").Length - 1);
            Assert.Equal(2, xml.Split("<w:numId w:val=\"1\" />").Length - 1);
        }

        [Fact]
        public async Task PdfExportWritesTheMinutes()
        {
            await Semear();
            Iniciar();
            Tocar(Home.GeracaoArquivoPDF, Home.ListaArquivos[0]);
            string arquivo = Path.Combine(Documentos, "Finanças 05-03-2024.pdf");
            Esperar(() => Android.App.Application.Context.StartedActivities.Any(i => i.Data.ToString().EndsWith(arquivo)));

            using var pdf = UglyToad.PdfPig.PdfDocument.Open(arquivo);
            // The words are joined with spaces, so phrases that span several words can still be
            // found.
            string texto = string.Join(" ", pdf.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
            // The "1." and "•" come from the list labels the renderer adds to paragraphs in a
            // list.
            foreach (string trecho in new[] { "ATA DE REUNIÃO - Finanças", "com a presença de Ana, Eva", "1. Orçamento:", "• Nota de Orçamento;", "2. Eventos:", "Finalizada às 11:05. Gerada por Ana." })
                Assert.Contains(trecho, texto);
            // The inactive topic must not appear in the PDF.
            Assert.DoesNotContain("Cancelado", texto);
            // The last activity started must open the file as a PDF.
            Assert.Equal("application/pdf", Android.App.Application.Context.StartedActivities.Last().Type);
        }
    }
}

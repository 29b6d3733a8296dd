/*
 * Drives the minutes page through its commands and views, as a user would, over the fresh app that
 * AppTeste starts. Most tests open a new minutes from Home with AbrirNova, then tap buttons found
 * by their bound command and read the view model's lists or the views under the current page.
 * Deleting, saving and going back all ask first, so those taps go through Responder with the
 * user's answer, and a false answer must leave the lists and the page as they were. Some tests
 * save, then call Iniciar again to check the rows stored in App's tables, including rows that are
 * kept but marked inactive.
 */
using System;
using System.Linq;
using GarriNix.Controles;
using GarriNix.Views;
using Xamarin.Forms;
using Xunit;

namespace GarriNix.Tests
{
    public class AtaTeste : AppTeste
    {
        /// <summary>
        /// Starts the app and opens a new minutes from the Home page.
        /// </summary>
        void AbrirNova()
        {
            Iniciar();
            Tocar(Home.CriacaoAta);
            // The page may not have changed by the time the tap returns, so the test polls for up
            // to about ten seconds until the current page is the minutes page.
            Esperar(() => Pagina is Ata);
        }

        /// <summary>
        /// The topic numbers in list order. After a deletion the tests expect them to run again
        /// from 1 with no gaps.
        /// </summary>
        int[] Indices => Ata.ListaTopicosElemento.Select(t => t.Indice).ToArray();

        [Fact]
        public void NewMinutesIsNamedAfterTheBoardAndToday()
        {
            Iniciar();
            // The board is set before the tap because the new minutes takes its name from the
            // board and today's date when it is created.
            Home.Usuario.Diretoria = "Finanças";
            Tocar(Home.CriacaoAta);
            Esperar(() => Pagina is Ata);
            // The name is in the first Entry of the page. A minutes that has not been saved is
            // expected to have ID 0.
            Assert.Equal("Finanças " + DateTime.Today.ToString("dd/MM/yyyy"), Views<Entry>(Pagina)[0].Text);
            Assert.Equal(0, Ata.ArquivoElemento.ID);
        }

        [Fact]
        public void TimePanelSetsDateStartAndEnd()
        {
            AbrirNova();
            // A topic is selected and the attendees panel is opened first, so the test can check
            // that opening the time panel clears both selections and the topic's own flag.
            Tocar(Ata.AdicaoTopico);
            Tocar(Ata.SelecaoTopico, 1);
            Tocar(Ata.SelecaoPresenca);
            Tocar(Ata.SelecaoTempo);
            var painel = Views<Tempo>(Pagina).Single();
            Assert.True(painel.IsVisible);
            Assert.False(Ata.TopicoSel || Ata.PresencaSel || Ata.ListaTopicosElemento[0].TopicoSel);

            // Setting the pickers stands in for the user's choice. The bindings are expected to
            // store the values as text, so 9:30 becomes "09:30" and 5 March becomes "05/03/2024".
            Views<DatePicker>(painel).Single().Date = new DateTime(2024, 3, 5);
            var horas = Views<TimePicker>(painel);
            horas[0].Time = new TimeSpan(9, 30, 0);
            horas[1].Time = new TimeSpan(11, 5, 0);
            Assert.Equal(("05/03/2024", "09:30", "11:05"), (Ata.ArquivoElemento.Data, Ata.ArquivoElemento.Inicio, Ata.ArquivoElemento.Fim));

            Tocar(Ata.SalvarTempo);
            Assert.False(painel.IsVisible);
        }

        [Fact]
        public void AttendeesAreAddedNamedAndRemovedAfterConfirmation()
        {
            AbrirNova();
            Tocar(Ata.SelecaoPresenca);
            var painel = Views<Presencas>(Pagina).Single();
            Assert.True(painel.IsVisible);
            // Each tap adds an empty attendee, and its name Entry appears in the panel in list
            // order.
            Tocar(Ata.AdicaoPresenca);
            Tocar(Ata.AdicaoPresenca);
            var nomes = Views<Entry>(painel);
            nomes[0].Text = "Ana";
            nomes[1].Text = "Rui";

            // Each attendee row has its own delete button, so the row is passed as the parameter
            // to pick out exactly one button. The declined deletion must keep both attendees.
            Responder(false, Ata.DelecaoPresenca, Ata.ListaPresencasElemento[1]);
            Assert.Equal(2, Ata.ListaPresencasElemento.Count);
            Responder(true, Ata.DelecaoPresenca, Ata.ListaPresencasElemento[1]);
            Assert.Equal(new[] { "Ana" }, Ata.ListaPresencasElemento.Select(p => p.Nome));
            // The removed attendee's Entry must leave the panel as well as the list.
            Assert.Single(Views<Entry>(painel));

            Tocar(Ata.SalvarPresencas);
            Assert.False(painel.IsVisible);
        }

        [Fact]
        public void TopicsAreNumberedSelectedEditedAndDeleted()
        {
            AbrirNova();
            for (int i = 0; i < 3; i++)
                Tocar(Ata.AdicaoTopico);
            Assert.Equal(new[] { 1, 2, 3 }, Indices);

            // Topics are selected by index. Tapping the selected topic again deselects it and
            // clears both the page's flag and the topic's flag.
            Tocar(Ata.SelecaoTopico, 2);
            Assert.Equal(new[] { false, true, false }, Ata.ListaTopicosElemento.Select(t => t.TopicoSel));
            Tocar(Ata.SelecaoTopico, 2);
            Assert.False(Ata.TopicoSel || Ata.ListaTopicosElemento[1].TopicoSel);

            // Selecting another topic moves the selection, so only the second topic stays flagged.
            Tocar(Ata.SelecaoTopico, 1);
            Tocar(Ata.SelecaoTopico, 2);
            Assert.Equal(new[] { false, true, false }, Ata.ListaTopicosElemento.Select(t => t.TopicoSel));
            // The text typed in the view must reach the selected topic's Texto through its
            // binding.
            Views<Entry>(Pagina)[1].Text = "Orçamento";
            Assert.Equal("Orçamento", Ata.ListaTopicosElemento[1].Texto);

            // The first topic gets a note before it is deleted, so the later check can show that
            // the note went with it.
            Tocar(Ata.SelecaoTopico, 1);
            Tocar(Ata.AdicaoInformacao);
            // While a topic is selected, DelecaoTopico is tapped with no parameter. The declined
            // answer keeps all three topics.
            Responder(false, Ata.DelecaoTopico);
            Assert.Equal(3, Ata.ListaTopicosElemento.Count);
            Responder(true, Ata.DelecaoTopico);
            // With 1, 2, 3 and topic 1 deleted, the remaining topics are renumbered 1 and 2,
            // "Orçamento" moves from second to first, and the selection is cleared.
            Assert.Equal(new[] { 1, 2 }, Indices);
            Assert.Equal("Orçamento", Ata.ListaTopicosElemento[0].Texto);
            Assert.False(Ata.TopicoSel);
            // The deleted topic's note goes with it and does not show under the next topic.
            Tocar(Ata.SelecaoTopico, 1);
            Assert.Empty(Ata.InformacoesElemento);
        }

        [Fact]
        public void NotesGoUnderTheSelectedTopicAndAreEditedAndRemoved()
        {
            AbrirNova();
            Tocar(Ata.AdicaoTopico);
            // The command is called directly with no topic selected. It must add nothing.
            Ata.AdicaoInformacao.Execute(null);
            Assert.Empty(Ata.ListaInformacoes);

            Tocar(Ata.SelecaoTopico, 1);
            Tocar(Ata.AdicaoInformacao);
            var nota = Assert.Single(Ata.InformacoesElemento);
            // The note records the index of the selected topic, here 1.
            Assert.Equal(1, nota.IndiceTopico);
            // Right after a note is added, the topic's delete button is expected to be hidden.
            Assert.False(Views<Button>(Pagina, b => b.Command == Ata.DelecaoTopico).Single().IsVisible);

            Tocar(Ata.SelecaoInformacao, nota);
            var dialogo = Views<Informacao>(Pagina).Single();
            Assert.True(dialogo.IsVisible);
            Views<Editor>(dialogo).Single().Text = "Aprovado";
            // The note's button shows the Editor's text at once, before the dialog is saved.
            Assert.Equal("Aprovado", Views<InfoButton>(Pagina).Single().Text);
            Tocar(Ata.SalvarInformacao);
            Assert.False(dialogo.IsVisible);

            // Removing a note also asks first. It must leave both the selected topic's notes and
            // the page's full list.
            Responder(true, Ata.DelecaoInformacao, nota);
            Assert.Empty(Ata.InformacoesElemento);
            Assert.Empty(Ata.ListaInformacoes);
        }

        [Fact]
        public void NewNoteFollowsItsSavedTopicWhenAnEarlierTopicIsDeleted()
        {
            AbrirNova();
            Tocar(Ata.AdicaoTopico);
            Tocar(Ata.AdicaoTopico);
            // Saving and reopening from Home gives both topics stored IDs. The note is then added
            // under topic 2, and topic 1 is deleted, so topic 2 becomes topic 1.
            Responder(true, Ata.SalvarArquivo);
            Esperar(() => Pagina is Home);
            Tocar(Home.SelecaoArquivoElemento, Home.ListaArquivos.Single());
            Esperar(() => Pagina is Ata);

            Tocar(Ata.SelecaoTopico, 2);
            Tocar(Ata.AdicaoInformacao);
            Tocar(Ata.SelecaoTopico, 1);
            Responder(true, Ata.DelecaoTopico);
            Tocar(Ata.SelecaoTopico, 1);
            Assert.Single(Ata.InformacoesElemento);
            Responder(true, Ata.SalvarArquivo);
            Esperar(() => Pagina is Home);
            // The stored note must point to the ID of the one topic still active, not to the index
            // its topic had when the note was added.
            Assert.Equal(App.ArquivoTopicos.Single(t => t.Ativo).ID, App.ArquivoInformacoes.Single().IDTopico);
        }

        [Fact]
        public void SaveStoresTheMinutesAndMarksRemovedRowsInactive()
        {
            AbrirNova();
            Views<Entry>(Pagina)[0].Text = "Conselho";
            Tocar(Ata.SelecaoPresenca);
            Tocar(Ata.AdicaoPresenca);
            Tocar(Ata.AdicaoPresenca);
            // The names are set on the rows themselves instead of through the panel's Entries.
            Ata.ListaPresencasElemento[0].Nome = "Ana";
            Ata.ListaPresencasElemento[1].Nome = "Rui";
            Tocar(Ata.SalvarPresencas);
            for (int i = 1; i <= 2; i++)
            {
                Tocar(Ata.AdicaoTopico);
                Tocar(Ata.SelecaoTopico, i);
                Ata.TopicoElemento.Texto = "Tópico " + i;
                Tocar(Ata.AdicaoInformacao);
                // InformacoesElemento holds only the selected topic's notes, so index 0 is the
                // note just added in each pass.
                Ata.InformacoesElemento[0].Texto = "Nota " + i;
            }

            // Declining the save stays on the minutes page and stores no minutes.
            Responder(false, Ata.SalvarArquivo);
            Assert.True(Pagina is Ata);
            Assert.Empty(App.Arquivos);

            Responder(true, Ata.SalvarArquivo);
            Esperar(() => Pagina is Home);
            Assert.Equal("Conselho", Home.ListaArquivos.Single().Nome);

            // Started again, the minutes shows what was saved; an attendee is removed and saved.
            Iniciar();
            Tocar(Home.SelecaoArquivoElemento, Home.ListaArquivos.Single());
            Esperar(() => Pagina is Ata);
            Assert.Equal(new[] { "Ana", "Rui" }, Ata.ListaPresencasElemento.Select(p => p.Nome));
            Assert.Equal(new[] { "Tópico 1", "Tópico 2" }, Ata.ListaTopicosElemento.Select(t => t.Texto));
            Tocar(Ata.SelecaoTopico, 2);
            Assert.Equal("Nota 2", Ata.InformacoesElemento.Single().Texto);
            var topico2 = App.ArquivoTopicos.Single(t => t.Texto == "Tópico 2");
            // A stored note links to its topic by the topic's ID.
            Assert.Equal(topico2.ID, App.ArquivoInformacoes.Single(n => n.Texto == "Nota 2").IDTopico);

            Tocar(Ata.SelecaoPresenca);
            // The second attendee, Rui, is removed, and so is topic 2 together with its note.
            Responder(true, Ata.DelecaoPresenca, Ata.ListaPresencasElemento[1]);
            Tocar(Ata.SelecaoTopico, 2);
            Responder(true, Ata.DelecaoTopico);
            Responder(true, Ata.SalvarArquivo);
            Esperar(() => Pagina is Home);

            Iniciar();
            // Removed rows stay in the tables with Ativo false instead of being deleted.
            Assert.False(App.ArquivoPresencas.Single(p => p.Nome == "Rui").Ativo);
            Assert.True(App.ArquivoPresencas.Single(p => p.Nome == "Ana").Ativo);
            Assert.Equal("Tópico 1", App.ArquivoTopicos.Single(t => t.Ativo).Texto);
            Assert.Equal(new[] { "Nota 1" }, App.ArquivoInformacoes.Where(n => n.Ativo).Select(n => n.Texto));
        }

        [Fact]
        public void DeactivatedMinutesLeavesTheHomeList()
        {
            AbrirNova();
            var desativar = Views<Button>(Pagina, b => b.Command == Ata.DeletarArquivo).Single();
            // A minutes that has not been saved shows no deactivate button.
            Assert.False(desativar.IsVisible);
            Responder(true, Ata.SalvarArquivo);
            Esperar(() => Pagina is Home);
            Tocar(Home.SelecaoArquivoElemento, Home.ListaArquivos.Single());
            Esperar(() => Pagina is Ata);
            Assert.True(Views<Button>(Pagina, b => b.Command == Ata.DeletarArquivo).Single().IsVisible);

            // Deactivating asks first, goes back to Home and drops the minutes from the list.
            // After a restart the row is still stored, only inactive.
            Responder(true, Ata.DeletarArquivo);
            Esperar(() => Pagina is Home);
            Assert.Empty(Home.ListaArquivos);
            Iniciar();
            Assert.False(App.Arquivos.Single().Ativo);
            Assert.Empty(Home.ListaArquivos);
        }

        [Fact]
        public void BackAsksFirstAndDropsTheEdits()
        {
            AbrirNova();
            Responder(true, Ata.SalvarArquivo);
            Esperar(() => Pagina is Home);
            Tocar(Home.SelecaoArquivoElemento, Home.ListaArquivos.Single());
            Esperar(() => Pagina is Ata);
            Views<Entry>(Pagina)[0].Text = "Rascunho";

            // Voltar asks first. Declining stays on the page, and accepting goes back without
            // saving the new name.
            Responder(false, Ata.Voltar);
            Assert.True(Pagina is Ata);
            Responder(true, Ata.Voltar);
            Esperar(() => Pagina is Home);
            Assert.NotEqual("Rascunho", Home.ListaArquivos.Single().Nome);

            Tocar(Home.SelecaoArquivoElemento, Home.ListaArquivos.Single());
            Esperar(() => Pagina is Ata);
            // The hardware back button must ask the same question. The answer is queued before the
            // press because the host answers an alert from the queue as soon as the alert opens.
            Forms.Answers.Enqueue(false);
            Atividade.OnBackPressed();
            Assert.True(Pagina is Ata);
            Forms.Answers.Enqueue(true);
            Atividade.OnBackPressed();
            Esperar(() => Pagina is Home);
        }
    }
}

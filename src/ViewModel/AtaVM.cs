/*
 * View model for editing one Ata (an ArquivoModel) with its PresencaModel, TopicoModel and
 * InformacaoModel lists. HomeVM supplies the record by message, and the handler fills local
 * collections with new model instances built from the matching active entries in App's shared
 * lists. Commands add, remove and select items and toggle the TopicoSel, PresencaSel, TempoSel and
 * InformacaoSel flags that say which editor is open. While editing, notes point at topics by
 * IndiceTopico; SalvandoArquivo turns that into IDTopico, writes every list through
 * App.BancoArquivos, deactivates stored rows the user removed, then updates App's lists.
 */
using System;
using GarriNix.Classes;
using GarriNix.Services;
using GarriNix.Model;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;
using System.Collections.Generic;

namespace GarriNix.ViewModel
{
    public class AtaVM : BindableBase
    {
        #region Propriedades 
        public ICommand Voltar { get; set; }
        public ICommand AdicaoTopico { get; set; }
        public ICommand AdicaoInformacao { get; set; }
        public ICommand AdicaoPresenca { get; set; }
        public ICommand DelecaoTopico { get; set; }
        public ICommand DelecaoInformacao { get; set; }
        public ICommand DelecaoPresenca { get; set; }
        public ICommand SelecaoTopico { get; set; }
        public ICommand SelecaoTempo { get; set; }
        public ICommand SelecaoPresenca { get; set; }
        public ICommand SelecaoInformacao { get; set; }
        public ICommand SalvarTempo { get; set; }
        public ICommand SalvarPresencas { get; set; }
        public ICommand SalvarInformacao { get; set; }
        public ICommand SalvarArquivo { get; set; }
        public ICommand DeletarArquivo { get; set; }

        ArquivoModel _arquivoelemento = new ArquivoModel();
        public ArquivoModel ArquivoElemento { get { return _arquivoelemento; } set { SetProperty(ref _arquivoelemento, value); } }

        TopicoModel _topicoelemento = new TopicoModel();
        public TopicoModel TopicoElemento { get { return _topicoelemento; } set { SetProperty(ref _topicoelemento, value); } }

        /// <summary>
        /// Holds every note of the record being edited, across all topics; SalvandoArquivo persists
        /// this list.
        /// </summary>
        public ObservableCollection<InformacaoModel> ListaInformacoes { get; } = new ObservableCollection<InformacaoModel>();
        /// <summary>
        /// Holds only the notes of the selected topic and is rebuilt by CarregarInformacoes. It
        /// holds the same instances as ListaInformacoes, so editing one edits both.
        /// </summary>
        public ObservableCollection<InformacaoModel> InformacoesElemento { get; } = new ObservableCollection<InformacaoModel>();

        InformacaoModel _informacaoelemento = new InformacaoModel();
        public InformacaoModel InformacaoElemento { get { return _informacaoelemento; } set { SetProperty(ref _informacaoelemento, value); } }

        public ObservableCollection<PresencaModel> ListaPresencasElemento { get; } = new ObservableCollection<PresencaModel>();
        public ObservableCollection<TopicoModel> ListaTopicosElemento { get; } = new ObservableCollection<TopicoModel>();

        /// <summary>
        /// Chosen by runtime platform; on any other platform it stays null.
        /// </summary>
        public string AdUnitId { get; set; }

        /// <summary>
        /// SelecionarTempo and SelecionarPresenca each clear the other's flag and any topic
        /// selection before toggling their own; the Salvando* commands clear them.
        /// </summary>
        bool _topicosel = false;
        public bool TopicoSel { get { return _topicosel; } set { SetProperty(ref _topicosel, value); } }

        bool _presencasel = false;
        public bool PresencaSel { get { return _presencasel; } set { SetProperty(ref _presencasel, value); } }

        bool _temposel = false;
        public bool TempoSel { get { return _temposel; } set { SetProperty(ref _temposel, value); } }

        bool _informacaosel = false;
        public bool InformacaoSel { get { return _informacaosel; } set { SetProperty(ref _informacaosel, value); } }
        #endregion

        #region Método Construtor e Mensageiro
        /// <summary>
        /// Wires every command and subscribes to HomeVM's record message, so an instance must exist
        /// before HomeVM sends it.
        /// </summary>
        public AtaVM()
        {
            //Eventos
            Voltar = new Command(Voltando);
            AdicaoTopico = new Command(AdicionarTopico);
            AdicaoInformacao = new Command(AdicionarInformacao);
            AdicaoPresenca = new Command(AdicionarPresenca);
            DelecaoTopico = new Command(DeletarTopico);
            DelecaoInformacao = new Command<InformacaoModel>(DeletarInformacao);
            DelecaoPresenca = new Command<PresencaModel>(DeletarPresenca);
            SelecaoTopico = new Command<int>(SelecionarTopico);
            SelecaoTempo = new Command(SelecionarTempo);
            SelecaoPresenca = new Command(SelecionarPresenca);
            SelecaoInformacao = new Command<InformacaoModel>(SelecionarInformacao);
            SalvarTempo = new Command(SalvandoTempo);
            SalvarPresencas = new Command(SalvandoPresencas);
            SalvarInformacao = new Command(SalvandoInformacao);
            SalvarArquivo = new Command(SalvandoArquivo);
            DeletarArquivo = new Command(DeletandoArquivo);

            if (Device.RuntimePlatform == Device.iOS)
            {
                AdUnitId = "iOS Key";
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                AdUnitId = "YOUR_ADMOB_AD_UNIT_ID";
            }

            // Each message reloads the record and its three lists and closes every editor.
            MessagingCenter.Subscribe<HomeVM, ArquivoModel>(this, "MSGHomeTOAtaArquivo", (sender, localarquivo) =>
            {
                // Works on a new ArquivoModel built from the sent one; in this view model,
                // App.Arquivos changes only in SalvandoArquivo and DeletandoArquivo.
                ArquivoElemento = new ArquivoModel(localarquivo);

                ListaPresencasElemento.Clear();
                // Only active rows belonging to this record are loaded, so rows deactivated by
                // earlier saves stay hidden.
                List<PresencaModel> PresencasListadas = new List<PresencaModel>(App.ArquivoPresencas.Where(l => l.IDArquivo == ArquivoElemento.ID && l.Ativo));
                for (int i = 0; i < PresencasListadas.Count; i++)
                {
                    ListaPresencasElemento.Add(new PresencaModel(PresencasListadas[i]));
                }

                ListaInformacoes.Clear();
                // InformacoesElemento is emptied here and refills once a topic is selected.
                InformacoesElemento.Clear();
                List<InformacaoModel> InformacoesListadas = new List<InformacaoModel>(App.ArquivoInformacoes.Where(l => l.IDArquivo == ArquivoElemento.ID && l.Ativo));
                for (int i = 0; i < InformacoesListadas.Count; i++)
                {
                    ListaInformacoes.Add(new InformacaoModel(InformacoesListadas[i]));
                }

                ListaTopicosElemento.Clear();
                List<TopicoModel> TopicosListados = new List<TopicoModel>(App.ArquivoTopicos.Where(l => l.IDArquivo == ArquivoElemento.ID && l.Ativo));
                for (int i = 0; i < TopicosListados.Count; i++)
                {
                    ListaTopicosElemento.Add(new TopicoModel(TopicosListados[i]));
                }

                // For loaded notes and topics with nonzero IDs, this pass links each note to its
                // topic through IDTopico and sets IndiceTopico to that topic's position.
                ReenumerarTopicosInformacoes();
                LimparTopicos();

                // TopicoSel is already cleared by LimparTopicos.
                PresencaSel = false;
                TempoSel = false;
                InformacaoSel = false;
            });
        }
        #endregion
        #region Métodos

        /// <summary>
        /// Asks through IDialogService before leaving, and the callback navigates back only on a
        /// true answer. Nothing has been written to storage or App's lists at this point, so
        /// confirming discards the edits.
        /// </summary>
        async void Voltando()
        {
            await DependencyService.Get<IDialogService>().ShowMessage("Este procedimento cancelará as alterações feitas na Ata. Deseja prosseguir?", "Aviso", "OK", "Cancelar", async (l) =>
            {
                if (l)
                {
                    await App.Navigation.GoBack();
                }
            });
        }

        /// <summary>
        /// The new topic starts with empty text. Renumbering then gives it an Indice equal to the
        /// new list count, e.g. 4 when three topics already exist.
        /// </summary>
        void AdicionarTopico()
        {
            ListaTopicosElemento.Add(new TopicoModel() { Texto = string.Empty });
            ReenumerarTopicosInformacoes();
        }
        /// <summary>
        /// Does nothing unless a topic is selected. The note is tied to that topic by the topic's
        /// current Indice and shown at once by CarregarInformacoes.
        /// </summary>
        void AdicionarInformacao()
        {
            TopicoModel ativo = ListaTopicosElemento.FirstOrDefault(l => l.TopicoSel);
            if (ativo != null)
            {
                ListaInformacoes.Add(new InformacaoModel() { IndiceTopico = ativo.Indice, Texto = string.Empty });
                CarregarInformacoes();
            }
        }
        /// <summary>
        /// Appended with default values; it gets IDArquivo only when SalvandoArquivo runs.
        /// </summary>
        void AdicionarPresenca()
        {
            ListaPresencasElemento.Add(new PresencaModel());
        }

        /// <summary>
        /// Removal is in memory only. The stored row is deactivated on save because its ID is no
        /// longer in ListaInformacoes.
        /// </summary>
        async void DeletarInformacao(InformacaoModel localinformacao)
        {
            bool deletar = await Application.Current.MainPage.DisplayAlert("Remover Informação", "Esta operação removerá a Informação. Deseja prosseguir?", "Sim", "Não");
            if (deletar)
            {
                ListaInformacoes.Remove(localinformacao);
                CarregarInformacoes();
            }
        }
        /// <summary>
        /// As with notes, the stored row is deactivated on save once its ID is missing from
        /// ListaPresencasElemento.
        /// </summary>
        async void DeletarPresenca(PresencaModel localpresenca)
        {
            bool deletar = await Application.Current.MainPage.DisplayAlert("Remover Presença", "Esta operação removerá a Presença. Deseja prosseguir?", "Sim", "Não");
            if (deletar)
            {
                ListaPresencasElemento.Remove(localpresenca);
            }
        }
        /// <summary>
        /// Acts on TopicoElemento, the topic most recently selected (or a blank one after a
        /// delete), not on the current selection flags.
        /// </summary>
        async void DeletarTopico()
        {
            bool deletar = await Application.Current.MainPage.DisplayAlert("Remover Tópico", "Esta operação removerá o Tópico. Deseja prosseguir?", "Sim", "Não");
            if (deletar)
            {
                // Removes the selected topic and its notes from the editing lists; stored notes
                // left out of ListaInformacoes are deactivated on save.
                ListaTopicosElemento.Remove(TopicoElemento);
                // This must run before TopicoElemento is replaced and before renumbering, because
                // both would change the Indice used here. ToList lets the loop remove items from
                // the list it filters.
                foreach (InformacaoModel localinformacao in ListaInformacoes.Where(l => l.IndiceTopico == TopicoElemento.Indice).ToList())
                    ListaInformacoes.Remove(localinformacao);

                // Clears every selection, so CarregarInformacoes below empties the shown notes.
                LimparTopicos();

                // Replaced by a blank model so the editor no longer points at the removed topic.
                TopicoElemento = new TopicoModel() { Texto = string.Empty };

                ReenumerarTopicosInformacoes();
                CarregarInformacoes();
            }
        }

        /// <summary>
        /// Toggles the topic whose Indice is value. Selecting it deselects all others and makes it
        /// TopicoElemento; tapping the selected one deselects it but leaves TopicoElemento
        /// unchanged. E.g. with topic 2 selected, value 3 selects 3 and clears 2, and a further
        /// value 3 clears 3. An unknown or inactive Indice changes no selection.
        /// </summary>
        void SelecionarTopico(int value)
        {
            PresencaSel = false;

            TopicoModel localTopico = ListaTopicosElemento.FirstOrDefault(l => l.Indice == value && l.Ativo);

            if (localTopico != null)
            {
                for (int i = 0; i < ListaTopicosElemento.Count; i++)
                {
                    if (localTopico.Indice == ListaTopicosElemento[i].Indice)
                    {
                        if (!ListaTopicosElemento[i].TopicoSel)
                        {
                            ListaTopicosElemento[i].TopicoSel = true;

                            TopicoElemento = ListaTopicosElemento[i];
                        }
                        else
                        {
                            ListaTopicosElemento[i].TopicoSel = false;
                        }
                    }
                    else 
                    {
                        ListaTopicosElemento[i].TopicoSel = false;
                    }
                }

                CarregarInformacoes();
            }

            // TopicoSel reflects whether any topic ends up selected, which also covers the
            // no-match case.
            TopicoModel existe = ListaTopicosElemento.FirstOrDefault(l => l.TopicoSel);

            if (existe == null)
            {
                TopicoSel = false;
            }
            else
            {
                TopicoSel = true;
            }
        }
        /// <summary>
        /// Opens or closes the TempoSel editor. The topic selection, its shown notes and the
        /// presence editor are cleared first.
        /// </summary>
        void SelecionarTempo()
        {
            LimparTopicos();
            InformacoesElemento.Clear();
            PresencaSel = false;

            if (!TempoSel)
            {
                TempoSel = true;
            }
            else
            {
                TempoSel = false;
            }
        }
        /// <summary>
        /// Mirror of SelecionarTempo for PresencaSel.
        /// </summary>
        void SelecionarPresenca() 
        {
            LimparTopicos();
            InformacoesElemento.Clear();
            TempoSel = false;

            if (!PresencaSel)
            {
                PresencaSel = true;
            }
            else
            {
                PresencaSel = false;
            }
        }
        /// <summary>
        /// InformacaoElemento is the list's own instance, so edits in the note editor land in
        /// ListaInformacoes directly.
        /// </summary>
        void SelecionarInformacao(InformacaoModel localinformacao)
        {
            InformacaoElemento = localinformacao;
            InformacaoSel = true;
        }

        /// <summary>
        /// The Salvando* commands below only close their editor. The edits already sit in the local
        /// lists and reach storage only through SalvandoArquivo.
        /// </summary>
        void SalvandoTempo()
        {
            TempoSel = false;
        }
        void SalvandoPresencas()
        {
            PresencaSel = false;
        }
        void SalvandoInformacao()
        {
            InformacaoSel = false;
        }

        /// <summary>
        /// After confirmation, saves the record, then presences, topics and notes. For each kind, a
        /// first pass deactivates and saves stored rows of this record whose ID is absent from the
        /// local list. A second pass stamps IDArquivo, saves each local item, and either updates
        /// App's matching entry with Novo or appends the item. Ends by sending a message and
        /// navigating back.
        /// </summary>
        async void SalvandoArquivo()
        {
            bool salvar = await Application.Current.MainPage.DisplayAlert("Salvar Ata", "Esta operação salvará as alterações no arquivo. Deseja prosseguir?", "Sim", "Não");
            if (salvar)
            {
                //Arquivo
                await App.BancoArquivos.SaveArquivoAsync(ArquivoElemento);
                // Matched by ID after saving. No match means App.Arquivos did not have this record
                // yet, so it gets a new instance.
                ArquivoModel localarquivo = App.Arquivos.FirstOrDefault(l => l.ID == ArquivoElemento.ID);
                if (localarquivo != null)
                {
                    localarquivo.Novo(ArquivoElemento);
                }
                else
                {
                    App.Arquivos.Add(new ArquivoModel(ArquivoElemento));
                }

                //Presença
                for (int i = 0; i < App.ArquivoPresencas.Count; i++)
                {
                    // Only rows of this record are considered; other records' rows in the shared
                    // list are left alone.
                    if (ListaPresencasElemento.FirstOrDefault(l => l.ID == App.ArquivoPresencas[i].ID) == null && App.ArquivoPresencas[i].IDArquivo == ArquivoElemento.ID)
                    {
                        App.ArquivoPresencas[i].Ativo = false;
                        await App.BancoArquivos.SavePresencaAsync(App.ArquivoPresencas[i]);
                    }
                }
                for (int i = 0; i < ListaPresencasElemento.Count; i++)
                {
                    ListaPresencasElemento[i].IDArquivo = ArquivoElemento.ID;
                    await App.BancoArquivos.SavePresencaAsync(ListaPresencasElemento[i]);

                    PresencaModel localpresenca = App.ArquivoPresencas.FirstOrDefault(l => l.ID == ListaPresencasElemento[i].ID);
                    if (localpresenca != null)
                    {
                        localpresenca.Novo(ListaPresencasElemento[i]);
                    }
                    else
                    {
                        // Local items not found in App's list are appended as the same instances
                        // the editor used.
                        App.ArquivoPresencas.Add(ListaPresencasElemento[i]);
                    }
                }

                //Topico
                for (int i = 0; i < App.ArquivoTopicos.Count; i++)
                {
                    if (ListaTopicosElemento.FirstOrDefault(l => l.ID == App.ArquivoTopicos[i].ID) == null && App.ArquivoTopicos[i].IDArquivo == ArquivoElemento.ID)
                    {
                        App.ArquivoTopicos[i].Ativo = false;
                        await App.BancoArquivos.SaveTopicoAsync(App.ArquivoTopicos[i]);
                    }
                }
                // Topics are saved before notes, so each note below reads its topic's ID only
                // after that topic's save.
                for (int i = 0; i < ListaTopicosElemento.Count; i++)
                {
                    ListaTopicosElemento[i].IDArquivo = ArquivoElemento.ID;
                    await App.BancoArquivos.SaveTopicoAsync(ListaTopicosElemento[i]);

                    TopicoModel localtopico = App.ArquivoTopicos.FirstOrDefault(l => l.ID == ListaTopicosElemento[i].ID);
                    if (localtopico != null)
                    {
                        localtopico.Novo(ListaTopicosElemento[i]);
                    }
                    else
                    {
                        App.ArquivoTopicos.Add(ListaTopicosElemento[i]);
                    }
                }

                //Informação
                for (int i = 0; i < App.ArquivoInformacoes.Count; i++)
                {
                    if (ListaInformacoes.FirstOrDefault(l => l.ID == App.ArquivoInformacoes[i].ID) == null && App.ArquivoInformacoes[i].IDArquivo == ArquivoElemento.ID)
                    {
                        App.ArquivoInformacoes[i].Ativo = false;
                        await App.BancoArquivos.SaveInformacaoAsync(App.ArquivoInformacoes[i]);
                    }
                }
                for (int i = 0; i < ListaInformacoes.Count; i++)
                {
                    // Maps the note's IndiceTopico back to a topic to get IDTopico. This relies on
                    // every note's IndiceTopico matching a topic in the list, which DeletarTopico
                    // keeps by removing a topic's notes along with it.
                    TopicoModel localtopico = ListaTopicosElemento.FirstOrDefault(l => l.Indice == ListaInformacoes[i].IndiceTopico);
                    ListaInformacoes[i].IDTopico = localtopico.ID;
                    ListaInformacoes[i].IDArquivo = ArquivoElemento.ID;
                    await App.BancoArquivos.SaveInformacaoAsync(ListaInformacoes[i]);

                    InformacaoModel localinformacao = App.ArquivoInformacoes.FirstOrDefault(l => l.ID == ListaInformacoes[i].ID);
                    if (localinformacao != null)
                    {
                        localinformacao.Novo(ListaInformacoes[i]);
                    }
                    else
                    {
                        App.ArquivoInformacoes.Add(ListaInformacoes[i]);
                    }
                }

                // Sent before navigating back, so subscribers see the saved record first.
                MessagingCenter.Send(this, "MSGAtaTOHomeSalvarArquivo", ArquivoElemento);
                await App.Navigation.GoBack();
            }
        }
        /// <summary>
        /// Soft delete: the record is kept with Ativo false, and its presences, topics and notes
        /// are left unchanged.
        /// </summary>
        async void DeletandoArquivo()
        {
            bool deletar = await Application.Current.MainPage.DisplayAlert("Desativar Ata", "Esta operação desativará a Ata. Deseja prosseguir?", "Sim", "Não");
            if (deletar)
            {
                ArquivoElemento.Ativo = false;
                await App.BancoArquivos.SaveArquivoAsync(ArquivoElemento);
                // Only an existing App entry is updated; unlike saving, a missing one is not
                // added.
                ArquivoModel localarquivo = App.Arquivos.FirstOrDefault(l => l.ID == ArquivoElemento.ID);
                if (localarquivo != null)
                {
                    localarquivo.Novo(ArquivoElemento);
                }

                MessagingCenter.Send(this, "MSGAtaTOHomeDeletarArquivo", ArquivoElemento);
                await App.Navigation.GoBack();
            }
        }

        #endregion

        #region Métodos Privados
        /// <summary>
        /// Sets each topic's Indice to its 1-based position and moves its notes along. Unsaved
        /// notes follow their topic by the old Indice; saved notes follow a saved topic by
        /// IDTopico. E.g. deleting the first of three topics turns Indice 2 and 3 into 1 and 2.
        /// </summary>
        void ReenumerarTopicosInformacoes()
        {
            for (int itopico = 0; itopico < ListaTopicosElemento.Count; itopico++)
            {
                for (int iinformacao = 0; iinformacao < ListaInformacoes.Count; iinformacao++)
                {
                    if (ListaInformacoes[iinformacao].IndiceTopico == ListaTopicosElemento[itopico].Indice && ListaInformacoes[iinformacao].ID == 0)
                    {
                        ListaInformacoes[iinformacao].IndiceTopico = itopico + 1;
                    }
                    else if (ListaInformacoes[iinformacao].IDTopico == ListaTopicosElemento[itopico].ID && ListaInformacoes[iinformacao].ID != 0 && ListaTopicosElemento[itopico].ID != 0)
                    {
                        ListaInformacoes[iinformacao].IndiceTopico = itopico + 1;
                    }
                }

                // Set only after the inner loop, because that loop compares notes with the topic's
                // old Indice.
                ListaTopicosElemento[itopico].Indice = itopico + 1;
            }
        }
        /// <summary>
        /// Rebuilds InformacoesElemento from ListaInformacoes for the selected topic, keeping
        /// active notes only; with no topic selected, it is left empty.
        /// </summary>
        void CarregarInformacoes()
        {
            TopicoModel localTopico = ListaTopicosElemento.FirstOrDefault(l => l.TopicoSel);
            InformacoesElemento.Clear();

            if (localTopico != null)
            {
                List<InformacaoModel> InformacoesListadas = new List<InformacaoModel>(ListaInformacoes.Where(l => l.IndiceTopico == localTopico.Indice && l.Ativo));
                for (int i = 0; i < InformacoesListadas.Count; i++)
                {
                    InformacoesElemento.Add(InformacoesListadas[i]);
                }
            }
        }

        /// <summary>
        /// Clears TopicoSel and every topic's selection but not InformacoesElemento; callers empty
        /// that themselves or via CarregarInformacoes.
        /// </summary>
        public void LimparTopicos()
        {
            TopicoSel = false;
            for (int i = 0; i < ListaTopicosElemento.Count; i++)
            {
                if (ListaTopicosElemento[i].TopicoSel)
                {
                    ListaTopicosElemento[i].TopicoSel = false;
                }
            }
        }
        #endregion
    }
}

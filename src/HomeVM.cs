/*
 * Backs a home screen whose view binds to its commands and properties. Commands open the
 * meeting-minutes page, show or hide the user, about and language panels, and change the user's
 * font size. Two commands export a stored file as a Word or PDF document, built by ProducaoArquivo
 * from the App's in-memory attendance, topic and information lists and passed to the ISave
 * dependency service. Through MessagingCenter it sends the chosen ArquivoModel before navigating
 * to "PAGEAta", and it reloads its file list, user and font when App or AtaVM send messages.
 */
using SQLite;
using Xamarin.Forms;
using GarriNix.Model;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using GarriNix.Helpers;
using System;
using System.IO;
using GarriNix.ViewModel;
using GarriNix.Interfaces;
using System.Windows.Input;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIORenderer;
using Xamarin.Forms.Xaml;
using Android.App;
using Android.Net;
using Android.Content;
using System.Collections.ObjectModel;
using Syncfusion.DocIO;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Color = Syncfusion.Drawing.Color;
using Font = Syncfusion.Drawing.Font;

namespace GarriNix
{
    /// <summary>
    /// Fields reach the view only through their property setters, which go through SetProperty from
    /// BindableBase.
    /// </summary>
    public class HomeVM : GarriNix.Classes.BindableBase
    {
        #region PROPRIEDADES DE EXECUÇÃO DE OBJETOS


        /// <summary>
        /// Every command is created in the constructor, so none is null once a HomeVM exists.
        /// </summary>
        public ICommand CriacaoAta { get; set; }
        public ICommand SelecaoUsuario { get; set; }
        public ICommand SelecaoSobre { get; set; }
        public ICommand SelecaoLocalizacao { get; set; }
        public ICommand SelecaoLingua { get; set; }
        public ICommand EscolhaLocalizacao { get; set; }
        public ICommand AumentoFonte { get; set; }
        public ICommand DiminuicaoFonte { get; set; }
        public ICommand SalvarUsuario { get; set; }
        public ICommand SalvarSobre { get; set; }
        public ICommand SalvarLocalizacao { get; set; }



        #endregion

        #region PROPRIEDADES DE VISUALIZAÇÃO

        public string Versao { get; set; } = "v10";
        public string InstaPessoalLink { get; } = "https://instagram.com/_u/exampleuser/";
        public string PlayStoreLink { get; } = "https://play.google.com/store/apps/developer?id=Example+Developer";
        private int _abaselecionada;
		/// <summary>
		/// No method in this class reads or changes the selected tab.
		/// </summary>
		public int AbaSelecionada { get { return _abaselecionada; } set { SetProperty<int>(ref _abaselecionada, value); } }
        private UsuarioModel _usuario = new UsuarioModel();
        /// <summary>
        /// Holds a copy of App.Usuario taken on "HomeVMInicio"; font-size edits change only this
        /// copy until SalvandoUsuario writes it to the database and copies it back to App.Usuario.
        /// </summary>
        public UsuarioModel Usuario { get { return _usuario; } set { SetProperty<UsuarioModel>(ref _usuario, value); } }
        private List<ArquivoModel> _listaarquivos = new List<ArquivoModel>();
        /// <summary>
        /// Each refresh assigns a new list, filtered to files whose Ativo is true, rather than
        /// changing the old one in place.
        /// </summary>
        public List<ArquivoModel> ListaArquivos { get { return _listaarquivos; } set { SetProperty<List<ArquivoModel>>(ref _listaarquivos, value); } }
        private ArquivoModel _arquivoelemento = new ArquivoModel();
        public ArquivoModel ArquivoElemento { get { return _arquivoelemento; } set { SetProperty<ArquivoModel>(ref _arquivoelemento, value); } }
        /// <summary>
        /// Neither this collection nor ListaInformacoes is filled by any method in this class.
        /// </summary>
        public ObservableCollection<TopicoModel> ListaTopicosElemento { get; } = new ObservableCollection<TopicoModel>();
        private bool _usuariosel;
        public bool UsuarioSel { get { return _usuariosel; } set { SetProperty<bool>(ref _usuariosel, value); } }
        private bool _sobresel;
        public bool SobreSel { get { return _sobresel; } set { SetProperty<bool>(ref _sobresel, value); } }
        private bool _localizacaosel;
        public bool LocalizacaoSel { get { return _localizacaosel; } set { SetProperty<bool>(ref _localizacaosel, value); } }
        /// <summary>
        /// Only Cultura.Name is passed on when a language is chosen, e.g. the "pt" entry passes
        /// "pt" to TranslateExtension.AtribuirLingua.
        /// </summary>
        public List<LocalizacaoModel> ListaLocalizacoes { get; } = new List<LocalizacaoModel>()
        {
            new LocalizacaoModel {LocalNome = "Português", LocalIcone = "Portuguese.png", Cultura = new CultureInfo("pt")},
            new LocalizacaoModel {LocalNome = "English", LocalIcone = "English.png", Cultura = new CultureInfo("en")},
            new LocalizacaoModel {LocalNome = "Español", LocalIcone = "Spanish.png", Cultura = new CultureInfo("es")},
            new LocalizacaoModel {LocalNome = "Français", LocalIcone = "French.png", Cultura = new CultureInfo("fr")},
            new LocalizacaoModel {LocalNome = "Italiano", LocalIcone = "Italian.png", Cultura = new CultureInfo("it")}
        };
        public List<string> ListaFontes { get; } = new List<string>() {"Arial","Calibri","Century Gothic","Courier New","Times New Roman","Rockwell","Segoe Script"};
        /// <summary>
        /// "Times New Roman" stays in effect until "HomeVMInicio" loads the saved "FamiliaFonte"
        /// property.
        /// </summary>
        private string _fonteselecionada = "Times New Roman";
        public string FonteSelecionada { get { return _fonteselecionada; } set { SetProperty<string>(ref _fonteselecionada, value); } }
        public ObservableCollection<InformacaoModel> ListaInformacoes { get; } = new ObservableCollection<InformacaoModel>();
        public ICommand SelecaoArquivoElemento { get; set; }
        public ICommand GeracaoArquivoWord { get; set; }
        public ICommand GeracaoArquivoPDF { get; set; }
        public ICommand AberturaInstagram { get; set; }
        public ICommand AberturaPlayStore { get; set; }
        public string AdUnitId { get; set; }
        #endregion
        /// <summary>
        /// Starts a new set of minutes by handing AtaVM's side a fresh ArquivoModel, then
        /// navigating.
        /// </summary>
        private async void CriarAta()
        {
            // The default name is the user's Diretoria, a space, then today's date as dd/MM/yyyy;
            // its slashes later become hyphens in exported file names.
            MessagingCenter.Send<HomeVM, ArquivoModel>(this, "MSGHomeTOAtaArquivo", new ArquivoModel { Nome = Usuario.Diretoria + " " + DateTime.Today.ToString("dd/MM/yyyy") });
            await App.Navigation.GoTo("PAGEAta",true);
        }
        /// <summary>
        /// Flips the user panel flag, the same as assigning UsuarioSel = !UsuarioSel.
        /// </summary>
        private void SelecionarUsuario()
        {
            if (!UsuarioSel)
            {
                UsuarioSel = true;
            }
            else
            {
                UsuarioSel = false;
            }
        }
        /// <summary>
        /// Opens an existing file using the same message key as CriarAta, so the receiver handles
        /// new and existing files alike.
        /// </summary>
        private void SelecionarArquivoElemento(ArquivoModel localarquivo)
        {
            MessagingCenter.Send<HomeVM, ArquivoModel>(this, "MSGHomeTOAtaArquivo", localarquivo);
            App.Navigation.GoTo("PAGEAta", true);
        }
        private void SelecionarSobre()
        {
            SobreSel = true;
        }
        private void SelecionarLocalizacao()
        {
            LocalizacaoSel = true;
        }
        /// <summary>
        /// Closes the language panel before applying the chosen culture.
        /// </summary>
        private void EscolherLocalizacao(LocalizacaoModel locallocalizacao)
        {
            LocalizacaoSel = false;
            TranslateExtension.AtribuirLingua(locallocalizacao.Cultura.Name, true);
        }
        private void AumentarFonte()
        {
            // Keeps the size at 20 or below: 19 becomes 20, while 20 stays 20.
            if (Usuario.FonteTamanho + 1 <= 20)
            {
                Usuario.FonteTamanho += 1;
            }
        }
        private void DiminuirFonte()
        {
            // Keeps the size at 10 or above: 11 becomes 10, while 10 stays 10; a value above 20
            // can still be lowered.
            if (Usuario.FonteTamanho - 1 >= 10)
            {
                Usuario.FonteTamanho -= 1;
            }
        }
        /// <summary>
        /// Builds the document with the image bytes from ISave, saves it as DOCX into memory, and
        /// gives that stream to ISave.Save under a cleaned file name.
        /// </summary>
        private async void GerarArquivoWord(ArquivoModel localarquivo)
        {
            byte[] localbyte = DependencyService.Get<ISave>().GetFileFromDrawable();
            WordDocument localdocword = ProducaoArquivo(localarquivo, localbyte);

            MemoryStream localmemoryWord = new MemoryStream();
            localmemoryWord.Position = 0;

            //Saves and closes the Word document instance. - Salvar e fechar o instante do documento Word
            localdocword.Save(localmemoryWord, FormatType.Docx);
            localdocword.Close();
            // Characters are swapped for file-name use: & and % become spaces, ? and # are
            // removed, quote, <, >, ~, / and \ become hyphens, and braces become parentheses, so
            // "A/B?" becomes "A-B".
            var nomearquivo = localarquivo.Nome.Replace("&", " ").Replace("\"", "-").Replace("?", "").Replace("<", "-").Replace(">", "-").Replace("#","").Replace("{","(").Replace("}",")").Replace("%"," ").Replace("~","-").Replace("/","-").Replace("\\","-");
            await DependencyService.Get<ISave>().Save(nomearquivo+".docx", "application/msword", localmemoryWord);
        }
        /// <summary>
        /// Same steps as the Word export, except the Word document is converted to PDF first; the
        /// renderer and Word document are disposed once ConvertToPDF returns, and only the
        /// PdfDocument is used afterwards.
        /// </summary>
        private async void GerarArquivoPDF(ArquivoModel localarquivo)
        {
            byte[] localbyte = DependencyService.Get<ISave>().GetFileFromDrawable();
            WordDocument localdocword = ProducaoArquivo(localarquivo, localbyte);

            DocIORenderer localrenderedoc = new DocIORenderer();
            PdfDocument localdocPDF = localrenderedoc.ConvertToPDF(localdocword);
            localrenderedoc.Dispose();
            localdocword.Dispose();
            
            MemoryStream localmemoryPDF = new MemoryStream();
            localmemoryPDF.Position = 0;

            //Saves and closes the PDF Document instance 
            localdocPDF.Save(localmemoryPDF);
            localdocPDF.Close();
            var nomearquivo = localarquivo.Nome.Replace("&", " ").Replace("\"", "-").Replace("?", "").Replace("<", "-").Replace(">", "-").Replace("#","").Replace("{","(").Replace("}",")").Replace("%"," ").Replace("~","-").Replace("/","-").Replace("\\","-");
            await DependencyService.Get<ISave>().Save(nomearquivo+".pdf", "application/pdf", localmemoryPDF);
        }
        /// <summary>
        /// Lays out one section: centered picture, colored title, a sentence naming attendees,
        /// numbered topics each followed by bulleted information lines, and a closing line. Fonts
        /// use FonteSelecionada and Usuario.FonteTamanho.
        /// </summary>
        private WordDocument ProducaoArquivo(ArquivoModel localarquivo, byte[] localbyte)
        {           
            WordDocument localdocword = new WordDocument();
            IWSection localsectionword = localdocword.AddSection();

            //marca dagua
            IWParagraph localparaflag = localsectionword.AddParagraph();
            localparaflag.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Center;
            IWPicture localpicture = localparaflag.AppendPicture(localbyte);
            // DocIO scales are percentages, so the picture is drawn at a fifth of its height and
            // width.
            localpicture.HeightScale = 20;
            localpicture.WidthScale = 20;
            localsectionword.AddParagraph();
            IWParagraph localparatitulo = localsectionword.AddParagraph();
            localparatitulo.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Center;
            IWTextRange localtitword = localparatitulo.AppendText("ATA DE REUNIÃO - "+Usuario.Diretoria);
            localtitword.CharacterFormat.TextColor = Color.ForestGreen;
            // The title is four points above the body size, e.g. a FonteTamanho of 12 gives a
            // 16-point title.
            localtitword.CharacterFormat.Font = new Font(FonteSelecionada, Usuario.FonteTamanho + 4);
            localsectionword.AddParagraph();

            //escrita participantes
            var listapresenca = new List<PresencaModel>(App.ArquivoPresencas.Where(l => l.IDArquivo == localarquivo.ID && l.Ativo == true));
            var strPresentes = string.Empty;
            // Joins names with ", ": "A", "B", "C" give "A, B, C"; with no attendees the string
            // stays empty and the sentence ends after "com a presença de ".
            for (int i = 0; i < listapresenca.Count; i++)
            {
                if (i == 0)
                {
                    strPresentes = listapresenca[i].Nome;
                }
                else
                {
                    strPresentes = strPresentes + ", " + listapresenca[i].Nome;
                }
                
            }

            var localparaparticipa = localsectionword.AddParagraph();
            // Data and Inicio are joined in with their default string conversion.
            var localparticipawrd = localparaparticipa.AppendText("Reunião da Organização Exemplo - Núcleo Central - Diretoria " + Usuario.Diretoria + ", realizada no dia " + localarquivo.Data + " às " + localarquivo.Inicio + " com a presença de " + strPresentes);

            localparticipawrd.CharacterFormat.Font = new Font(FonteSelecionada, Usuario.FonteTamanho);
            localsectionword.AddParagraph();
            var localparaparticipb = localsectionword.AddParagraph();
            var localparticipawrdb = localparaparticipb.AppendText("A seguinte pauta foi discutida:");
            localparticipawrdb.CharacterFormat.Font = new Font(FonteSelecionada, Usuario.FonteTamanho);

            //escrita topico
            var listaTopico = new List<TopicoModel>(App.ArquivoTopicos.Where(l=>l.IDArquivo==localarquivo.ID&&l.Ativo==true));
            for(int i=0; i<listaTopico.Count;i++)
            {
                localsectionword.AddParagraph();
                IWParagraph localparatopico = localsectionword.AddParagraph();
                // ContinueListNumbering keeps one running count across topics despite the blank
                // paragraphs and bullet lists between them, so three topics are numbered 1, 2, 3.
                localparatopico.ListFormat.ApplyDefNumberedStyle();
                localparatopico.ListFormat.ContinueListNumbering();
                IWTextRange localtxtopico = localparatopico.AppendText(listaTopico[i].Texto+":");
                localtxtopico.CharacterFormat.Font = new Font(FonteSelecionada, Usuario.FonteTamanho);
                localtxtopico.CharacterFormat.Bold=true;

                //escrita informações
                var listaInformacoes = new List<InformacaoModel>(App.ArquivoInformacoes.Where(l=>l.IDTopico==listaTopico[i].ID&&l.Ativo==true));
                for(int j=0; j<listaInformacoes.Count; j++)
                {
                    IWParagraph localparamarker = localsectionword.AddParagraph();
                    // Each active information line becomes one bullet ending in ";", placed right
                    // after its topic.
                    localparamarker.ListFormat.ApplyDefBulletStyle();
                    var localparamarkerwrd = localparamarker.AppendText(listaInformacoes[j].Texto+";");
                    localparamarkerwrd.CharacterFormat.Font = new Font(FonteSelecionada, Usuario.FonteTamanho);
                }
            }
            localsectionword.AddParagraph();
            var localparafinal = localsectionword.AddParagraph();
            // FontSize is set and then set again by the Font built with the same size, so the
            // closing line matches the body size.
            var localfimwrd = localparafinal.AppendText("Finalizada às "+localarquivo.Fim+". Gerada por "+Usuario.Nome+".");
            localfimwrd.CharacterFormat.FontSize = Usuario.FonteTamanho;
            localfimwrd.CharacterFormat.TextColor = Color.Black;
            localfimwrd.CharacterFormat.Font = new Font(FonteSelecionada, Usuario.FonteTamanho);

            return localdocword;
        }
        /// <summary>
        /// Saves the user to the database, refreshes App.Usuario with a copy, and stores the font
        /// family under "FamiliaFonte", the key the "HomeVMInicio" handler reads back. The panel
        /// closes only after both awaits finish.
        /// </summary>
        private async void SalvandoUsuario()
        {
            await App.BancoArquivos.SaveUsuarioAsync(Usuario);
            App.Usuario = new UsuarioModel(Usuario);
            App.Current.Properties["FamiliaFonte"] = FonteSelecionada;
            await App.Current.SavePropertiesAsync();
            UsuarioSel = false;
        }
        private void SalvandoSobre()
        {
            SobreSel = false;
        }
        private void SalvandoLocalizacao()
        {
            LocalizacaoSel = false;
        }
        /// <summary>
        /// Builds a view intent limited to one app package; SEAppExiste decides between starting
        /// that activity and opening the link through Device.OpenUri.
        /// </summary>
        private void AbrirInstagram(string instalink)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(instalink);
            Intent intent = new Intent(Intent.ActionView, uri);
            intent.SetPackage("com.instagram.android");
            if (SEAppExiste(intent))
            {
                Android.App.Application.Context.StartActivity(intent);
            }
            else
            {
                Device.OpenUri(new System.Uri(instalink));
            }
        }
        /// <summary>
        /// Same steps as AbrirInstagram, with a different package name and link.
        /// </summary>
        private void AbrirPlayStore(string playlink)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(playlink);
            Intent intent = new Intent(Intent.ActionView, uri);
            intent.SetPackage("com.playstore.android");
            if (SEAppExiste(intent))
            {
                Android.App.Application.Context.StartActivity(intent);
            }
            else
            {
                Device.OpenUri(new System.Uri(playlink));
            }
        }
        /// <summary>
        /// Reads a whole file into an array sized from the file length cast to int, using a single
        /// Read call; no method in this class calls it.
        /// </summary>
        public static byte[] GetBytesFromImage(string imagePath)
        {
            Java.IO.File file = new Java.IO.File(imagePath);

            Java.IO.FileInputStream fileInputStreamReader = new Java.IO.FileInputStream(file);
            byte[] bytes = new byte[(int)file.Length()];
            fileInputStreamReader.Read(bytes);
            fileInputStreamReader.Close();
            return bytes;
        }
        /// <summary>
        /// Returns true only when the intent is null.
        /// </summary>
        private bool SEAppExiste(Intent intent)
        {
            if (intent == null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Wires each command to its handler, picks the ad unit id for the platform, and subscribes
        /// to the messages that refresh state.
        /// </summary>
        public HomeVM()
        {
            CriacaoAta = new Command(CriarAta);
            SelecaoUsuario = new Command(SelecionarUsuario);
            SelecaoSobre = new Command(SelecionarSobre);
            SelecaoLocalizacao = new Command(SelecionarLocalizacao);
            EscolhaLocalizacao = new Command<LocalizacaoModel>(EscolherLocalizacao);
            AumentoFonte = new Command(AumentarFonte);
            DiminuicaoFonte = new Command(DiminuirFonte);
            SalvarUsuario = new Command(SalvandoUsuario);
            SalvarSobre = new Command(SalvandoSobre);
            SalvarLocalizacao = new Command(SalvandoLocalizacao);
            SelecaoArquivoElemento = new Command<ArquivoModel>(SelecionarArquivoElemento);
            GeracaoArquivoWord = new Command<ArquivoModel>(GerarArquivoWord);
            GeracaoArquivoPDF = new Command<ArquivoModel>(GerarArquivoPDF);
            AberturaInstagram = new Command<string>(AbrirInstagram);
            AberturaPlayStore = new Command<string>(AbrirPlayStore);

            // On a platform other than iOS or Android, AdUnitId stays null.
            if (Device.RuntimePlatform == Device.iOS)
            {
                AdUnitId = "iOS Key"; // iOS Ad Unit ID from Google AdMob 
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                AdUnitId = "<ANDROID_AD_UNIT_ID>"; // Android Ad Unit ID from Google AdMob 
            }

            // Loads the saved font family, the active files and a copy of App.Usuario. The cast
            // expects "FamiliaFonte" to hold a string.
            MessagingCenter.Subscribe<App>(this, "HomeVMInicio", (sender) =>
            {
                FonteSelecionada = (string)App.Current.Properties["FamiliaFonte"];
                ListaArquivos = new List<ArquivoModel>(App.Arquivos.Where(l=>l.Ativo==true));
                Usuario = new UsuarioModel(App.Usuario);

            });
            // Both AtaVM messages ignore their ArquivoModel argument and rebuild the list from
            // App.Arquivos, so a saved or deleted file shows up once App.Arquivos reflects the
            // change.
            MessagingCenter.Subscribe<AtaVM,ArquivoModel>(this, "MSGAtaTOHomeSalvarArquivo", (sender,args) =>
            {
                ListaArquivos = new List<ArquivoModel>(App.Arquivos.Where(l => l.Ativo == true));
            });
            MessagingCenter.Subscribe<AtaVM, ArquivoModel>(this, "MSGAtaTOHomeDeletarArquivo", (sender, args) =>
            {
                ListaArquivos = new List<ArquivoModel>(App.Arquivos.Where(l => l.Ativo == true));
            });

        }
    }
}

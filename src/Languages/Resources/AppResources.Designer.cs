namespace GarriNix.Languages.Resources {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarriNix.Languages.Resources.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CriarAta {
            get {
                return ResourceManager.GetString("CriarAta", resourceCulture);
            }
        }
        
        internal static string DataReuniao {
            get {
                return ResourceManager.GetString("DataReuniao", resourceCulture);
            }
        }
        
        internal static string DigiteAqui {
            get {
                return ResourceManager.GetString("DigiteAqui", resourceCulture);
            }
        }
        
        internal static string DiretoriaUsuario {
            get {
                return ResourceManager.GetString("DiretoriaUsuario", resourceCulture);
            }
        }
        
        internal static string FamiliaFonte {
            get {
                return ResourceManager.GetString("FamiliaFonte", resourceCulture);
            }
        }
        
        internal static string Fechar {
            get {
                return ResourceManager.GetString("Fechar", resourceCulture);
            }
        }
        
        internal static string Fim {
            get {
                return ResourceManager.GetString("Fim", resourceCulture);
            }
        }
        
        internal static string Informacao {
            get {
                return ResourceManager.GetString("Informacao", resourceCulture);
            }
        }
        
        internal static string Inicio {
            get {
                return ResourceManager.GetString("Inicio", resourceCulture);
            }
        }
        
        internal static string NomePessoa {
            get {
                return ResourceManager.GetString("NomePessoa", resourceCulture);
            }
        }
        
        internal static string NomeUsuario {
            get {
                return ResourceManager.GetString("NomeUsuario", resourceCulture);
            }
        }
        
        internal static string OrganizacaoUsuario {
            get {
                return ResourceManager.GetString("OrganizacaoUsuario", resourceCulture);
            }
        }
        
        internal static string Presenca {
            get {
                return ResourceManager.GetString("Presenca", resourceCulture);
            }
        }
        
        internal static string SobreMim {
            get {
                return ResourceManager.GetString("SobreMim", resourceCulture);
            }
        }
        
        internal static string TamanhoFonte {
            get {
                return ResourceManager.GetString("TamanhoFonte", resourceCulture);
            }
        }
        
        internal static string Topico {
            get {
                return ResourceManager.GetString("Topico", resourceCulture);
            }
        }
        
        internal static string ToqueAqui {
            get {
                return ResourceManager.GetString("ToqueAqui", resourceCulture);
            }
        }
        
        internal static string ToqueParaDigitar {
            get {
                return ResourceManager.GetString("ToqueParaDigitar", resourceCulture);
            }
        }
        
        internal static string ToqueParaEscrever {
            get {
                return ResourceManager.GetString("ToqueParaEscrever", resourceCulture);
            }
        }
    }
}

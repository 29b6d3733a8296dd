using GarriNix.Model;
using SQLite;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarriNix.Classes
{
    /// <summary>
    /// The app's SQLite database, a table per model. Saving inserts a row whose ID is 0, which
    /// gives it its ID, and updates the others.
    /// </summary>
    public class BancoDados
    {
        readonly SQLiteAsyncConnection _conexao;

        public BancoDados(string caminho)
        {
            _conexao = new SQLiteAsyncConnection(caminho);
            _conexao.CreateTablesAsync<ArquivoModel, TopicoModel, InformacaoModel, PresencaModel, UsuarioModel>().Wait();
        }

        public Task<List<T>> ListarAsync<T>() where T : new()
        {
            return _conexao.Table<T>().ToListAsync();
        }

        public Task<int> SaveArquivoAsync(ArquivoModel arquivo) => Salvar(arquivo, arquivo.ID);
        public Task<int> SavePresencaAsync(PresencaModel presenca) => Salvar(presenca, presenca.ID);
        public Task<int> SaveTopicoAsync(TopicoModel topico) => Salvar(topico, topico.ID);
        public Task<int> SaveInformacaoAsync(InformacaoModel informacao) => Salvar(informacao, informacao.ID);
        public Task<int> SaveUsuarioAsync(UsuarioModel usuario) => Salvar(usuario, usuario.ID);

        Task<int> Salvar(object item, int id)
        {
            return id == 0 ? _conexao.InsertAsync(item) : _conexao.UpdateAsync(item);
        }
    }
}

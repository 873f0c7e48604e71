using System.Linq;
using System.Threading.Tasks;
using SELRIVIA.Models;
using SELRIVIA.Services;
using Xunit;

namespace SELRIVIA.Tests
{
    public class ServicosTests
    {
        [Fact]
        public async Task ChamadaSemServidorDaUmaLinhaDeErro()
        {
            // The current address is kept so the finally block can restore it for the other tests.
            var _Antes = App._WebService;
            // Nothing is expected to answer at this address, so the request fails before any
            // reply.
            App._WebService = "http://127.0.0.1:9";
            try
            {
                var _Jogos = await new cGames().GetClubGames(1, "BSA", 1);

                // A failed call gives one error row rather than an exception or an empty list.
                var _Erro = Assert.Single(_Jogos);
                Assert.True(_Erro.HasError);
                Assert.Contains("HttpRequestException", _Erro.ErrorDescription);
            }
            finally { App._WebService = _Antes; }
        }

        [Fact]
        public async Task ActualizarItemQueNaoExisteInsereO()
        {
            var _Store = new MockDataStore();
            await _Store.UpdateItemAsync(new Item { Id = "novo", Text = "Novo" });

            Assert.Equal(7, (await _Store.GetItemsAsync()).Count());
            Assert.Equal("Novo", (await _Store.GetItemAsync("novo")).Text);
        }
    }
}

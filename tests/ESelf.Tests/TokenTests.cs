using System.Net;
using System.Net.Http;
using System.Text.Json;
using Xunit;

namespace ESelf.Tests
{
    public class TokenTests
    {
        private static object ShopRequest(string token, string kind, params string[] fields) => new
        {
            token,
            transactionType = kind,
            shop = new { name = "Sklep Testowy", wwwAddress = "sklep.example", rodoEmail = "rodo@sklep.example" },
            fields,
            wwwPrivacyPolicy = "sklep.example/polityka",
            wwwRegulations = "sklep.example/regulamin",
            rodoClause = "Zgoda na newsletter"
        };

        private static (ESelf.Host.Screen Screen, string User, string Token) OpenToken()
        {
            var (screen, user) = Phone.StartSignedIn();
            screen.EnterPin("1234");
            screen.Shows("kliknij TU");
            screen.Taps("fingerprint_and_circle");
            screen.Shows("Twój TOKEN:");
            var token = Phone.Token(screen.Shows("-"));
            Assert.Matches("^\\d{6}$", token);
            return (screen, user, token);
        }

        [Fact]
        public void ShopRequestForUnknownTokenIs404()
        {
            var response = Phone.Call(HttpMethod.Post, "/api/shop/requests", null, ShopRequest("000000", "shopping", "email"));

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        }

        [Fact]
        public void AcceptShoppingRequestStoresReport()
        {
            var (screen, user, token) = OpenToken();

            Assert.Equal(HttpStatusCode.Accepted, Phone.Call(HttpMethod.Post, "/api/shop/requests", null, ShopRequest(token, "shopping", "tel", "country")).StatusCode);
            screen.Shows("UDOSTĘPNIENIE DANYCH DO ZAKUPU");
            screen.EnterPin("1234");
            screen.Taps("accept_icon");

            var shown = screen.Shows("POTWIERDZENIE");
            Assert.Contains("Sklep Testowy", shown);
            var reports = JsonDocument.Parse(Phone.Call(HttpMethod.Get, "/api/reports", user).Content.ReadAsStringAsync().Result).RootElement;
            Assert.Equal(1, reports.GetArrayLength());
            Assert.Equal("shopping", reports[0].GetProperty("reportType").GetString());
            Assert.StartsWith("+48600", reports[0].GetProperty("phoneNumber").GetString());
        }
    }
}

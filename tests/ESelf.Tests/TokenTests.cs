/*
 * Exercises the shop request endpoint. A direct call with the unknown token 000000 must give 404,
 * while accepting a shopping request on a token from OpenToken must store exactly one report for
 * that user.
 */
using System.Net;
using System.Net.Http;
using Xunit;

namespace ESelf.Tests
{
    public class TokenTests
    {
        [Fact]
        public void ShopRequestForUnknownTokenIs404()
        {
            var response = Phone.Call(HttpMethod.Post, "/api/shop/requests", null, Phone.ShopRequest("000000", "shopping", "email"));

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        }

        [Fact]
        public void AcceptShoppingRequestStoresReport()
        {
            var (screen, user, token) = Phone.OpenToken();

            var shown = screen.AcceptRequest(token, "shopping", "tel", "country");
            Assert.Contains("Sklep Testowy", shown);
            var reports = Phone.Get("/api/reports", user);
            Assert.Equal(1, reports.GetArrayLength());
            Assert.Equal("shopping", reports[0].GetProperty("reportType").GetString());
            // The stored report keeps the phone number of the accepting user, which must start
            // with +48600.
            Assert.StartsWith("+48600", reports[0].GetProperty("phoneNumber").GetString());
        }
    }
}

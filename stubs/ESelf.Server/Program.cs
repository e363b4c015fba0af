// Stand-in for the ESelf backend the app talks to: REST for the app's Refit interfaces, the
// SignalR token hub, and the shops' request endpoint, all in memory. A request's bearer token
// (the sign-in stand-in's id token) names the user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ESelf.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace ESelf.Server
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>The server on the URL of the app's settings (Api:Uri), not yet started.</summary>
        public static WebApplication Build(string[] args = null)
        {
            var builder = WebApplication.CreateBuilder(args ?? Array.Empty<string>());
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton<Store>();
            builder.Services.AddSignalR();
            var app = builder.Build();
            var settings = ESelf.Services.Factory.ConfigurationFactory.Create();
            app.Urls.Add(settings.ApiUrl);
            var store = app.Services.GetRequiredService<Store>();
            var hubPath = new Uri(settings.TokenHubUrl).AbsolutePath;

            // Runs the work on the caller's user, or answers 401 without a token.
            IResult AsUser(HttpContext context, Func<User, IResult> work)
            {
                var id = UserId(context);
                if (id == null)
                    return Results.Unauthorized();
                lock (store)
                    return work(store.User(id));
            }

            app.MapPost("/api/user/pin", (HttpContext c, PinHolder pin) => AsUser(c, u => { u.Pin = pin.Pin; return Results.Ok(); }));
            app.MapGet("/api/user/pin", (HttpContext c) => AsUser(c, u => Results.Ok(new PinHolder { Pin = u.Pin })));
            app.MapDelete("/api/user", (HttpContext c) => AsUser(c, u => { store.Delete(u.Id); return Results.Ok(); }));
            app.MapDelete("/api/user/token", (HttpContext c) => AsUser(c, u => { Store.Deactivate(u); return Results.Ok(); }));

            app.MapGet("/api/profiles", (HttpContext c) => AsUser(c, u => Results.Ok(u.Profiles)));
            app.MapPost("/api/profiles", (HttpContext c, ProfileSimpleDTO p) => AsUser(c, u =>
            {
                p.Id = store.NextId();
                p.MainProfile = false;
                u.Profiles.Add(p);
                return Results.Ok();
            }));
            app.MapPut("/api/profiles", (HttpContext c, ProfileSimpleDTO p) => AsUser(c, u =>
            {
                var index = u.Profiles.FindIndex(x => x.Id == p.Id && !x.MainProfile);
                if (index < 0)
                    return Results.NotFound();
                u.Profiles[index] = p;
                return Results.Ok();
            }));
            app.MapPut("/api/profiles/main", (HttpContext c, PersonalDataSimpleDTO m) => AsUser(c, u =>
            {
                var main = u.Profiles.First(x => x.MainProfile);
                var address = m.DeliverAddress ?? new DeliveryAddressSimpleDTO();
                (main.Name, main.FirstName, main.LastName, main.Email, main.PhoneNumber, main.Country) =
                    (m.Name, m.FirstName, m.LastName, m.Email, m.PhoneNumber, m.Country);
                (main.City, main.PostCode, main.Street, main.BuildingNumber, main.ApartmentNumber) =
                    (address.City, address.PostCode, address.Street, address.BuildingNumber, address.ApartmentNumber);
                return Results.Ok();
            }));
            app.MapDelete("/api/profiles/{profileId:int}", (HttpContext c, int profileId) => AsUser(c, u =>
                u.Profiles.RemoveAll(x => x.Id == profileId && !x.MainProfile) > 0 ? Results.Ok() : Results.NotFound()));

            app.MapGet("/api/reports", (HttpContext c) => AsUser(c, u => Results.Ok(u.Reports)));
            app.MapDelete("/api/reports/{transactionId:int}", (HttpContext c, int transactionId) => AsUser(c, u =>
                u.Reports.RemoveAll(r => r.Id == transactionId) > 0 ? Results.Ok() : Results.NotFound()));

            // The shop's side: a request for the user whose live token it names.
            app.MapPost("/api/shop/requests", async (ShopRequest request, IHubContext<TokenHub> hub) =>
            {
                var kind = request.TransactionType?.ToLowerInvariant();
                if (kind != Store.Shopping && kind != Store.Newsletter || request.Shop == null)
                    return Results.BadRequest();
                User user;
                ITransactionRequestDTO mobile;
                lock (store)
                {
                    user = store.LiveOwner(request.Token);
                    if (user == null)
                        return Results.NotFound();
                    request.Shop.TransactionId = store.NextId().ToString();
                    var fields = request.Fields.Select(name => new FieldDTO { Name = name }).ToList();
                    mobile = kind == Store.Shopping
                        ? new ShoppingTransactionRequestForMobileDTO
                        {
                            Shop = request.Shop, TAG = request.Shop.TransactionId, TransactionType = kind, Fields = fields,
                            WWWPrivacyPolicy = request.WWWPrivacyPolicy, WWWRegulations = request.WWWRegulations
                        }
                        : new NewsletterTransactionRequestForMobileDTO
                        {
                            Shop = request.Shop, TAG = request.Shop.TransactionId, TransactionType = kind, Fields = fields,
                            RODOClause = request.RODOClause
                        };
                    user.Pending.Add(mobile);
                }
                var method = kind == Store.Shopping ? "ShoppingConfirmationRequest" : "NewsletterConfirmationRequest";
                await hub.Clients.Group(user.Id).SendAsync(method, mobile);
                return Results.Accepted(value: new { transactionId = request.Shop.TransactionId });
            });

            app.MapHub<TokenHub>(hubPath);
            return app;
        }

        /// <summary>The bearer token of the header, or the access_token a hub connection sends.</summary>
        public static string UserId(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            var token = header.StartsWith("Bearer ") ? header.Substring(7) : context.Request.Query["access_token"].ToString();
            return string.IsNullOrWhiteSpace(token) ? null : token;
        }
    }

    /// <summary>The token hub: tokens for the caller, and the caller's answers to shop requests.</summary>
    public class TokenHub : Hub
    {
        private readonly Store _store;

        public TokenHub(Store store) => _store = store;

        private string UserId => Program.UserId(Context.GetHttpContext()) ?? throw new HubException("Unauthorized");

        public override async Task OnConnectedAsync()
        {
            await Groups.AddToGroupAsync(Context.ConnectionId, UserId);
            await base.OnConnectedAsync();
        }

        public TokenModel GenerateToken()
        {
            lock (_store)
            {
                var token = _store.NewToken(_store.User(UserId));
                return token;
            }
        }

        public void AcceptShoppingRequest(int profileId) => Accept(Store.Shopping, profileId);

        public void AcceptNewsletterRequest(int profileId) => Accept(Store.Newsletter, profileId);

        private void Accept(string kind, int profileId)
        {
            lock (_store)
            {
                try
                {
                    _store.Accept(_store.User(UserId), kind, profileId);
                }
                catch (InvalidOperationException exception)
                {
                    throw new HubException(exception.Message);
                }
            }
        }
    }
}

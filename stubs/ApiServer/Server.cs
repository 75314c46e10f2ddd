// Stands in for the app maker's backend, which can't be had: an ASP.NET Core server on 127.0.0.1 serving the
// routes of IAuthApi, IGuestAuthApi and IClientApi from the in-memory State. Every route takes GET and POST,
// parameters come from the query string. Tokens: missing, unknown or expired gives 401; a guest token on a
// user-only call gives 403; wrong login credentials give 403.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public sealed class Server
    {
        enum Access { None, Guest, User, Write }

        sealed class Call
        {
            public IQueryCollection Query;
            public User User;
            public string S(string key) => Query[key].ToString();
            public int I(string key) => int.Parse(S(key), CultureInfo.InvariantCulture);
            public int? N(string key) => S(key) == "" ? null : I(key);
            public bool B(string key) => bool.Parse(S(key));
            public double D(string key) => double.Parse(S(key), CultureInfo.InvariantCulture);
        }

        // Leaves Ctrl+C and SIGTERM to the process that hosts the server.
        sealed class NoLifetime : IHostLifetime
        {
            public Task WaitForStartAsync(CancellationToken token) => Task.CompletedTask;
            public Task StopAsync(CancellationToken token) => Task.CompletedTask;
        }

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly string[] Verbs = { "GET", "POST" };

        readonly State _state = new State();
        WebApplication _app;

        public string BaseUrl { get; private set; }

        /// <summary>Lifetime of the access and guest tokens issued from now on (one hour by default).</summary>
        public TimeSpan AccessTokenLifetime { get { lock (_state) return _state.AccessTokenLifetime; } set { lock (_state) _state.AccessTokenLifetime = value; } }

        /// <summary>Expires every access and guest token issued so far; refresh tokens stay valid.</summary>
        public void ExpireAccessTokens()
        {
            lock (_state)
                foreach (var t in _state.Tokens.Values.Where(t => !t.Refresh))
                    t.Expires = DateTime.MinValue;
        }

        /// <summary>Whether an account holds the push token.</summary>
        public bool HasPushToken(string token)
        {
            lock (_state) return _state.Users.Any(u => u.PushTokens.Any(t => t.Token == token));
        }

        /// <summary>Puts the seeded account back, as seeded, when it was deleted.</summary>
        public void RestoreSeededAccount()
        {
            lock (_state)
                if (!_state.Users.Any(u => u.Id == 1)) _state.Users.Add(_state.SeedUser());
        }

        /// <summary>Gives each account its cars as seeded, so a test that changes or deletes one leaves them to the next.</summary>
        public void RestoreCars()
        {
            lock (_state)
                foreach (var user in _state.Users)
                    user.Cars = _state.SeedUser().Cars;
        }

        public static async Task<Server> StartAsync()
        {
            var server = new Server();
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.Services.AddSingleton<IHostLifetime, NoLifetime>();
            builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, 0));
            server._app = builder.Build();
            // A real backend answers over a network: no answer is back before the app waits for it.
            server._app.Use(async (context, next) => { await Task.Delay(2); await next(); });
            server.MapRoutes();
            await server._app.StartAsync();
            server.BaseUrl = server._app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return server;
        }

        public async Task StopAsync()
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
        }

        static object Ok(string userInfo = null) => new { errorInfo = (string)null, userInfo };
        static object Fail(string errorInfo) => new { errorInfo, userInfo = (string)null };
        static IResult Status(int code) => Results.StatusCode(code);

        void Map(string name, Access access, Func<Call, object> handle) =>
            _app.MapMethods("/api/" + name, Verbs, (HttpContext context) =>
            {
                lock (_state)
                {
                    var call = new Call { Query = context.Request.Query };
                    if (access != Access.None)
                    {
                        var header = context.Request.Headers.Authorization.ToString();
                        var token = _state.Find(header.StartsWith("Bearer ") ? header.Substring(7).Trim() : null, false);
                        if (token == null) return Status(401);
                        if (token.User == null && access >= Access.User) return Status(403);
                        call.User = token.User;
                    }
                    object result;
                    try { result = handle(call); }
                    catch (FormatException) { return Status(400); }
                    if (access == Access.Write) call.User.SetId++;
                    return result as IResult ?? Results.Text(JsonSerializer.Serialize(result, Json), "application/json; charset=utf-8");
                }
            });

        void MapRoutes()
        {
            var s = _state;

            // IGuestAuthApi and IAuthApi.
            Map("GuestToken", Access.None, c => Results.Text(s.Issue(null, false), "text/plain"));
            Map("AccessToken", Access.None, c =>
            {
                if (c.S("m") != "1") return Status(400);
                var user = s.Users.FirstOrDefault(u => string.Equals(u.Email, c.S("l"), StringComparison.OrdinalIgnoreCase) && u.Password == c.S("p"));
                if (user == null) return Status(403);
                return new { UserId = user.Id, AccessToken = s.Issue(user, false), RefreshToken = s.Issue(user, true), InfoMessage = (string)null };
            });
            _app.MapMethods("/api/RefreshToken", Verbs, (HttpContext context) =>
            {
                lock (s)
                {
                    var header = context.Request.Headers.Authorization.ToString();
                    var refresh = s.Find(header.StartsWith("Bearer ") ? header.Substring(7).Trim() : null, true);
                    if (refresh == null || !s.Users.Contains(refresh.User)) return Status(401);
                    var expired = context.Request.Query["token"].ToString();
                    if (s.Tokens.TryGetValue(expired, out var old) && old.User == refresh.User && !old.Refresh) s.Tokens.Remove(expired);
                    return Results.Text(JsonSerializer.Serialize(new { UserId = refresh.User.Id, AccessToken = s.Issue(refresh.User, false),
                        RefreshToken = header.Substring(7).Trim(), InfoMessage = (string)null }, Json), "application/json; charset=utf-8");
                }
            });

            // Client and cars.
            Map("ClientInfo", Access.User, c => new { clientId = c.User.Id, descr = c.User.Name, sex = c.User.Sex, birthday = c.User.Birthday, Login = c.User.Email,
                HasPassword = true, ModifyTemplatesMode = 0, PersonalDealerId = c.User.Dealer.dealerPointId, PersonalDealerDescr = c.User.Dealer.descr,
                c.User.PersonalInfoEnable, c.User.PersonalInfoEnableDate, firstFamilyId = c.User.Cars.Select(x => x.FamilyId).FirstOrDefault() });
            Map("ClientNotifications", Access.User, c => s.Notifications(c.User));
            Map("ClientCars", Access.User, c => c.User.Cars);
            Map("DeleteClientCar", Access.Write, c =>
            {
                var car = c.User.Cars.FirstOrDefault(x => x.carId == c.I("cid"));
                if (car == null) return Fail("Автомобиль не найден");
                c.User.Cars.Remove(car);
                return Ok($"Автомобиль {car.CarDescr} удалён");
            });
            Map("UpdateClientCar", Access.Write, c =>
            {
                var car = c.User.Cars.FirstOrDefault(x => x.carId == c.I("cid"));
                var plate = c.S("licPlate").Trim();
                if (car == null) return Fail("Автомобиль не найден");
                if (plate == "" || plate.Length > 10) return Fail("Неверный госномер");
                car.LicencePlate = plate;
                return Ok($"Госномер изменён на {plate}");
            });
            Map("GetSARACardsList", Access.User, c => c.User.Cards);
            Map("AgreePersonalData", Access.Write, c =>
            {
                c.User.PersonalInfoEnable = true;
                c.User.PersonalInfoEnableDate = DateTime.Now.ToString("dd.MM.yyyy");
                return Ok("Согласие сохранено");
            });
            Map("DeleteAccount", Access.Write, c =>
            {
                s.Users.Remove(c.User);
                foreach (var key in s.Tokens.Where(t => t.Value.User == c.User).Select(t => t.Key).ToList()) s.Tokens.Remove(key);
                return Ok("Учётная запись удалена");
            });
            Map("SendPushToken", Access.Write, c => { c.User.PushTokens.Add((c.S("platform"), c.S("token"))); return Ok(); });
            Map("DeletePushToken", Access.Write, c => c.User.PushTokens.Remove((c.S("platform"), c.S("token"))) ? Ok() : Fail("Токен не найден"));
            Map("TrackClientAccess", Access.User, c => { c.User.Visits.Add((c.I("mode"), DateTime.Now)); return Ok(); });

            // News, dealer actions, community.
            Map("NewsGetLastNews", Access.Guest, c => c.I("mode") == 2 && c.User == null ? Status(403)
                : s.NewsList(c.I("mode"), c.User?.Dealer.dealerId ?? 0).Take(5).Select(n => s.NewsFull(n, c.User)).ToList());
            Map("NewsGetAllNews", Access.Guest, c => c.I("mode") == 2 && c.User == null ? Status(403)
                : s.NewsList(c.I("mode"), c.User?.Dealer.dealerId ?? 0).Select(n => new { n.newsId, n.newsDate, n.title, n.isImportant, n.newsCategoryId,
                    n.newsCategoryDescr, isReaded = c.User != null && c.User.ReadNews.Contains(n.newsId) }).ToList());
            Map("NewsGetNewsFullInfo", Access.Guest, c =>
            {
                var news = s.AllNews.FirstOrDefault(n => n.newsId == c.I("newsId"));
                if (news == null) return Status(404);
                return news.Mode == 2 && c.User == null ? Status(403) : s.NewsFull(news, c.User);
            });
            Func<Call, object> mark(bool read) => c =>
            {
                if (!s.AllNews.Any(n => n.newsId == c.I("newsId") && n.Mode == c.I("mode"))) return new { ErrorInfo = "Новость не найдена", UserInfo = (string)null };
                if (read) c.User.ReadNews.Add(c.I("newsId")); else c.User.ReadNews.Remove(c.I("newsId"));
                return new { ErrorInfo = (string)null, UserInfo = (string)null };
            };
            Map("MarkNews", Access.Write, mark(true));
            Map("UnmarkNews", Access.Write, mark(false));
            Map("GetDealerActions", Access.User, c => s.Actions.Where(a => a.DealerId == c.User.Dealer.dealerId).ToList());
            Map("GetCommunityList", Access.Guest, c => new[] {
                new { CommunityId = 1, Descr = "Клуб владельцев седана S", CommunityUrl = "https://club-s.example" },
                new { CommunityId = 2, Descr = "Клуб владельцев кроссовера X", CommunityUrl = "https://club-x.example" },
                new { CommunityId = 3, Descr = "Путешествия на автомобиле", CommunityUrl = "https://travel.example" } });

            // Dealers and contacts.
            Map("GetDealerList", Access.User, c => s.Dealers);
            Map("GetDealerContacts", Access.User, c =>
            {
                var d = c.User.Dealer;
                return State.Contacts(d.descr, d.city, d.address, d.Phone, d.Email, d.Url, d.Worktime, d.Lat, d.Lon);
            });
            Map("GetDistributorContacts", Access.Guest, c => State.Contacts("Официальный дистрибьютор", "Москва", "Ленинградский пр., 1", "+78000000000",
                "info@distributor.example", "https://distributor.example", "Круглосуточно", 55.79, 37.53));
            Map("ChangeDealer", Access.Write, c =>
            {
                var dealer = s.Dealers.FirstOrDefault(d => d.dealerPointId == c.I("dealerpointId"));
                if (dealer == null) return Fail("Дилер не найден");
                c.User.Dealer = dealer;
                return Ok($"Ваш дилер: {dealer.descr}");
            });

            // Work orders, recommendations and surveys.
            Map("ServiceHistory", Access.User, c => c.User.WorkOrders);
            Map("WorkOrderInfo", Access.User, c => (object)c.User.WorkOrders.FirstOrDefault(w => w.workOrderId == c.I("wid")) ?? Status(404));
            Map("ChangeWorkOrderRecommendationStatus", Access.Write, c =>
            {
                var order = c.User.WorkOrders.FirstOrDefault(w => w.workOrderId == c.I("wid"));
                if (order == null || order.recommendation == null) return Fail("Рекомендация не найдена");
                if (c.I("statusId") != 1 && c.I("statusId") != 2) return Fail("Неверный статус");
                order.recommendationStatusId = c.I("statusId");
                return Ok();
            });
            Map("GetSurvayInfoList", Access.User, c =>
            {
                var order = c.User.WorkOrders.FirstOrDefault(w => w.workOrderId == c.I("wid"));
                return order == null || order.csiStatusId == 0 ? Status(404) : State.Survey(order.Survey);
            });
            Map("SendSurvayInfoList", Access.Write, c =>
            {
                var order = c.User.WorkOrders.FirstOrDefault(w => w.workOrderId == c.I("wid"));
                if (order == null || order.csiStatusId == 0) return Fail("Анкета не найдена");
                if (order.csiStatusId == 2) return Fail("Анкета уже заполнена");
                order.Survey.Read(c.S("hid"), c.S("ad"));
                var scores = State.SurveyTables.Where(order.Survey.Happy.ContainsKey).Select(q => (double)order.Survey.Happy[q]).Where(v => v > 0).ToList();
                order.happyIndex = scores.Count > 0 ? scores.Average() : null;
                order.csiStatusId = 2;
                order.csiSurvayDate = DateTime.Now.ToString("dd.MM.yyyy");
                return Ok("Спасибо за ваши ответы");
            });
            Map("GetSurvayInfoSSIList", Access.User, c => c.User.Cars.Where(x => x.carId == c.I("did")).Select(State.SurveySsi).FirstOrDefault() ?? Status(404));
            Map("SendSurvayInfoSSIList", Access.Write, c =>
            {
                var car = c.User.Cars.FirstOrDefault(x => x.carId == c.I("did"));
                if (car == null) return Fail("Автомобиль не найден");
                if (!car.HasSurveySSI) return Fail("Анкета уже заполнена");
                car.Ssi.Read(c.S("hid"), c.S("pad"), c.S("ad"));
                car.HasSurveySSI = false;
                return Ok("Спасибо за ваши ответы");
            });

            // Service booking.
            Map("GetServiceRecord", Access.User, c => c.User.Booking == null ? new Booking[0] : new[] { c.User.Booking });
            Map("GetServiceRecordCategoryList", Access.User, c => s.Categories.Select(x => new { categoryId = x.Id, descr = x.Descr }).ToList());
            Map("SaveServiceRecord", Access.Write, c =>
            {
                var car = c.User.Cars.FirstOrDefault(x => x.carId == c.I("carid"));
                var category = s.Categories.FirstOrDefault(x => x.Id == c.I("catid"));
                if (car == null) return Fail("Автомобиль не найден");
                if (category.Descr == null) return Fail("Неизвестный вид работ");
                if (!int.TryParse(c.S("m"), out var mileage) || mileage < 0) return Fail("Неверный пробег");
                if (!DateTime.TryParseExact(c.S("wd"), "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _)) return Fail("Неверная дата");
                c.User.Booking = new Booking { eventId = ++s.NextId, dealerDescr = c.User.Dealer.descr, carId = car.carId, createDate = DateTime.Now.ToString("dd.MM.yyyy"),
                    carDescr = car.CarDescr, vinNumber = car.vinNumber, licencePlate = c.S("lp"), miliage = mileage, yearProd = car.ProductionYear,
                    wishDate = c.S("wd"), wishTime = c.S("wt"), categoryDescr = category.Descr, notes = c.S("note") };
                return Ok($"Вы записаны в {c.User.Dealer.descr} на {c.S("wd")} {c.S("wt")}");
            });
            Map("DeleteServiceRecord", Access.Write, c =>
            {
                if (c.User.Booking == null) return Fail("Запись не найдена");
                c.User.Booking = null;
                return Ok("Запись отменена");
            });

            // Messages to the dealer's master.
            Map("GetFeedbackSetData", Access.User, c =>
            {
                var reasons = State.Feedback.ToDictionary(t => t.Type, t => t.Reasons.Select(r => new { DirectionId = t.Direction, TypeId = t.Type, ReasonId = r.Id, Descr = r.Descr }).ToList());
                var types = State.Feedback.Select(t => new { DirectionId = t.Direction, TypeId = t.Type, t.Descr, IsReasonReqired = t.ReasonRequired, FeedbackReasonList = reasons[t.Type] }).ToList();
                return new { FeedbackDirectionList = State.Directions.Select(d => new { DirectionId = d.Id, d.Descr, FeedbackTypeList = types.Where(t => t.DirectionId == d.Id).ToList() }),
                    FeedbackTypeList = types, FeedbackReasonList = reasons.Values.SelectMany(r => r) };
            });
            Map("GetMasterMessageList", Access.User, c => c.User.Threads.Select(State.ThreadInfo).ToList());
            Map("GetMasterMessage", Access.User, c => c.User.Threads.Where(t => t.Id == c.I("fid")).Select(State.ThreadInfo).FirstOrDefault() ?? Status(404));
            Map("GetSubMessageList", Access.Write, c =>
            {
                var thread = c.User.Threads.FirstOrDefault(t => t.Id == c.I("fid"));
                if (thread == null) return Status(404);
                var json = JsonSerializer.Serialize(thread.Messages, Json);
                thread.Messages.ForEach(m => m.isNewMessage = false);
                return Results.Text(json, "application/json; charset=utf-8");
            });
            Map("SendMasterMessage", Access.Write, c =>
            {
                var car = c.User.Cars.FirstOrDefault(x => x.carId == c.I("carid"));
                var type = State.Feedback.FirstOrDefault(t => t.Direction == c.I("directionId") && t.Type == c.I("mainRequestTypeId"));
                var reason = type.Reasons?.FirstOrDefault(r => r.Id == c.N("subRequestTypeId"));
                if (car == null) return Fail("Автомобиль не найден");
                if (type.Descr == null) return Fail("Неизвестный тип обращения");
                if (reason?.Descr == null) return Fail("Укажите причину обращения");
                if (c.S("msg").Trim() == "") return Fail("Введите текст сообщения");
                var thread = new Thread { Id = ++s.NextId, StatusId = 1, Status = "Новое", Date = DateTime.Now.ToString("dd.MM.yyyy"), Car = car, Dealer = c.User.Dealer,
                    Direction = State.Directions.First(d => d.Id == type.Direction).Descr, Type = type.Descr, Reason = reason?.Id == null ? null : reason?.Descr };
                thread.Messages.Add(new Message { feedbackId = thread.Id, rowId = 1, dateInsert = DateTime.Now.ToString("dd.MM.yyyy HH:mm"), descr = c.S("msg"), fioShort = c.User.Name, canDelete = true });
                c.User.Threads.Insert(0, thread);
                return Ok($"Обращение № {thread.Id} отправлено");
            });
            Map("SendSubMessage", Access.Write, c =>
            {
                var thread = c.User.Threads.FirstOrDefault(t => t.Id == c.I("fid"));
                if (thread == null) return Fail("Обращение не найдено");
                if (c.S("msg").Trim() == "") return Fail("Введите текст сообщения");
                thread.Messages.Add(new Message { feedbackId = thread.Id, rowId = thread.Messages.Max(m => m.rowId) + 1, dateInsert = DateTime.Now.ToString("dd.MM.yyyy HH:mm"),
                    descr = c.S("msg"), fioShort = c.User.Name, canDelete = true });
                return Ok();
            });

            // Indicators, documents, maintenance.
            Map("GetServiceIndicators", Access.Guest, c => new { commonInfo = new { lastUpdateDate = "01.03.2024 10:00" }, serviceIndicatorGroupList = new[] {
                new { indicatorGroupId = 1, indicatorGroupDescr = "Предупреждающие", serviceIndicatorList = new[] {
                    new { indicatorGroupId = 1, indicatorId = 11, header = "Давление масла", indicatorDescr = "Остановитесь и проверьте уровень масла.", imageData = State.Png },
                    new { indicatorGroupId = 1, indicatorId = 12, header = "Температура двигателя", indicatorDescr = "Двигатель перегрет, заглушите его.", imageData = State.Png } } },
                new { indicatorGroupId = 2, indicatorGroupDescr = "Информационные", serviceIndicatorList = new[] {
                    new { indicatorGroupId = 2, indicatorId = 21, header = "Сервисное обслуживание", indicatorDescr = "Пора пройти плановое ТО.", imageData = State.Png } } } } });
            Map("GetDocuments", Access.User, c =>
            {
                object Doc(int family, int row, Document d, int? carId, string text) => new { familyId = family, rowId = row, docType = d?.DocType ?? 2, docTittle = d?.Title ?? "Сервисная книжка",
                    notes = d?.Notes ?? $"{text}", carId, fileId = d?.FileId, fileExt = "txt", fileSizeDescr = $"{(Encoding.UTF8.GetByteCount(d?.Text ?? ServiceBook(c.User, carId.Value)) + 1023) / 1024} КБ" };
                var groups = c.User.Cars.Select(x => x.FamilyId).Distinct().Select(f => new { familyId = f, familyDescr = s.Families.First(x => x.Id == f).Descr,
                    documentList = s.Documents.Where(d => d.Family == f).Select((d, i) => Doc(f, i + 1, d, null, null))
                        .Concat(c.User.Cars.Where(x => x.FamilyId == f).Select((x, i) => Doc(f, 100 + i, null, x.carId, $"{x.CarDescr}, {x.LicencePlate}"))).ToList() }).ToList();
                groups.Add(new { familyId = 0, familyDescr = "Общие документы", documentList = s.Documents.Where(d => d.Family == 0).Select((d, i) => Doc(0, i + 1, d, null, null)).ToList() });
                return groups;
            });
            Func<Call, object> file(int docType) => c =>
            {
                var doc = s.Documents.FirstOrDefault(d => d.FileId == c.I("fileId") && d.DocType == docType && (d.Family == 0 || c.User.Cars.Any(x => x.FamilyId == d.Family)));
                return doc == null ? Status(404) : Results.Bytes(Encoding.UTF8.GetBytes(doc.Text), "text/plain");
            };
            Map("GetUserManual", Access.User, file(1));
            Map("GetOtherDocument", Access.User, file(3));
            Map("GetServiceBook", Access.User, c => c.User.Cars.Any(x => x.carId == c.I("carId")) ? Results.Bytes(Encoding.UTF8.GetBytes(ServiceBook(c.User, c.I("carId"))), "text/plain") : Status(404));
            Map("GetCarFamilyList", Access.Guest, c => s.Families.Select(f => new { familyId = f.Id, descr = f.Descr, maintenanceNumberList = Enumerable.Range(1, 4)
                .Select(n => new { familyId = f.Id, serviceBookId = 100 + f.Id, serviceBookColumnId = n, descr = $"ТО-{n}", Monthes = 12 * n, mileage = 15000 * n }).ToList() }).ToList());
            Map("GetMaintenanceInfo", Access.Guest, c =>
            {
                int column = c.I("serviceBookColumnId");
                bool additional = c.B("withAdditionalService");
                var ops = s.Operations.Where(o => 100 + o.Family == c.I("serviceBookId") && column > 0 && column % o.Every == 0 && (additional || !o.Additional)).ToList();
                if (ops.Count == 0) return Status(404);
                return new { workTime = Math.Round(ops.Sum(o => o.Hours), 2), price = Math.Round(ops.Sum(o => o.Price), 2), operationGroupInfoList = ops.GroupBy(o => (o.GroupId, o.Group)).Select(g => new {
                    operationGroupId = g.Key.GroupId, descr = g.Key.Group, operationInfoList = g.Select(o => new { operationGroupId = o.GroupId, operationId = o.Id, descr = o.Descr, notes = o.Notes }).ToList() }).ToList() };
            });

            // Parts, basket and orders.
            Map("GetPartInfoList", Access.User, c =>
            {
                int mode = c.I("mode"), page = Math.Max(1, c.I("pageNumber"));
                var families = c.User.Cars.Select(x => x.FamilyId).ToList();
                var found = s.Parts.Where(p => p.Mode == mode && p.Item.Contains(c.S("items").Trim(), StringComparison.OrdinalIgnoreCase)
                    && p.Descr.Contains(c.S("description").Trim(), StringComparison.OrdinalIgnoreCase) && (!c.B("matchMyCarsOnly") || p.Families.Any(families.Contains)));
                found = c.I("sortMode") == 1 ? found.OrderBy(p => p.Descr) : found.OrderBy(p => p.Item);
                var rows = found.Select((p, i) => new { RowNumber = i + 1, p.Item, descr = p.Descr, ItemImage = State.Png, DealersQnt = (int?)p.Stock.Count,
                    AvgPrice = p.Stock.Count == 0 ? null : (double?)Math.Round(p.Stock.Average(x => x.Price), 2), IsFavoriteDealerPresence = p.Stock.Any(x => x.Dealer == c.User.Dealer) }).ToList();
                return new { PartNumberHeader = new { TotalRows = rows.Count, PageNumber = page, PagesCount = (rows.Count + State.PageSize - 1) / State.PageSize, PageSize = State.PageSize, Mode = mode },
                    PartNumberShortInfo = rows.Skip((page - 1) * State.PageSize).Take(State.PageSize).ToList() };
            });
            Map("GetPartDealerData", Access.User, c => (s.Parts.FirstOrDefault(p => p.Item == c.S("item"))?.Stock ?? new List<Stock>()).Select((x, i) => new { RowNumber = i + 1,
                DealerId = x.Dealer.dealerPointId, DealerName = x.Dealer.descr, City = x.Dealer.city, x.Dealer.Phone, x.Price, x.Qnt, UploadDate = x.Upload }).ToList());
            Map("GetBasket", Access.User, c => c.User.Basket.GroupBy(r => r.DealerId).Select(g => s.Dealers.First(d => d.dealerPointId == g.Key)).Select(d => new { DealerId = d.dealerPointId,
                Descr = d.descr, d.Phone, Address = $"{d.city}, {d.address}", ItemList = c.User.Basket.Where(r => r.DealerId == d.dealerPointId).ToList() }).ToList());
            Map("AddItemToBasket", Access.Write, c =>
            {
                var part = s.Parts.FirstOrDefault(p => p.Item == c.S("item"));
                var stock = part?.Stock.FirstOrDefault(x => x.Dealer.dealerPointId == c.I("dealerId"));
                if (stock == null) return Fail("У дилера нет этой детали");
                var row = c.User.Basket.FirstOrDefault(r => r.DealerId == c.I("dealerId") && r.Item == part.Item);
                if (row != null) row.Qnt++;
                else c.User.Basket.Add(new BasketRow { RowId = ++s.NextId, DealerId = c.I("dealerId"), Item = part.Item, descr = part.Descr, Qnt = 1, Price = stock.Price, ItemImage = State.Png, DateInsert = DateTime.Now });
                return Ok();
            });
            Map("ChangeBasket", Access.Write, c =>
            {
                var row = c.User.Basket.FirstOrDefault(r => r.RowId == c.I("rowId"));
                if (row == null) return Fail("Позиция не найдена");
                if (c.D("qnt") <= 0) return Fail("Неверное количество");
                row.Qnt = c.D("qnt");
                return Ok();
            });
            Map("DeleteItemFromBasket", Access.Write, c =>
            {
                if (c.N("rowId") == null) c.User.Basket.Clear();
                else if (c.User.Basket.RemoveAll(r => r.RowId == c.N("rowId")) == 0) return Fail("Позиция не найдена");
                return Ok();
            });
            Map("CreateItemOrder", Access.Write, c =>
            {
                var rows = c.User.Basket.Where(r => r.DealerId == c.I("dealerId")).ToList();
                if (rows.Count == 0) return Fail("В корзине нет позиций этого дилера");
                var order = new Order { Id = ++s.NextId, DealerId = c.I("dealerId"), Notes = c.S("notes"), Rows = rows, Date = DateTime.Now };
                c.User.Orders.Add(order);
                c.User.Basket.RemoveAll(rows.Contains);
                return Ok($"Заказ № {order.Id} оформлен");
            });

            // The popup survey.
            Map("GetClientSurvay", Access.User, c => c.User.PendingSurvey);
            Map("SetClientSurvayResult", Access.Write, c =>
            {
                if (c.User.PendingSurvey == null || c.User.PendingSurveyId != c.I("sid")) return Fail("Опрос не найден");
                c.User.SurveyResults.Add((c.I("sid"), c.I("oid"), c.I("ctid")));
                c.User.PendingSurvey = null;
                return Ok();
            });
        }

        // The service book of one car: its maintenance columns and work orders.
        static string ServiceBook(User user, int carId)
        {
            var car = user.Cars.First(x => x.carId == carId);
            var text = new StringBuilder($"Сервисная книжка\n{car.CarDescr}, VIN {car.vinNumber}, {car.LicencePlate}\n");
            foreach (var m in car.MaintenanceInfo) text.Append($"{m.Descr} ({m.CarPathQnt} км / {m.MonthQnt} мес.): {(m.IsPassed ? $"{m.DateClose}, {m.WorkorderNumber}" : "не пройдено")}\n");
            foreach (var w in user.WorkOrders.Where(w => w.carId == carId)) text.Append($"{w.workorderNumber} {w.dateClose} {w.reason}, {w.odometer} км, {w.totalSum} руб.\n");
            return text.ToString();
        }
    }
}

// Stands in for the app maker's backend, which can't be had: the in-memory data of the stand-in server,
// seeded at start. Public fields carry the app's JSON wire names, so most objects are sent as they are.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace ApiServer
{
    sealed class Token { public User User; public bool Refresh; public DateTime Expires; }

    sealed class Dealer
    {
        public int dealerPointId, dealerId;
        public string descr, city, address, dealerCode;
        [JsonIgnore] public string Phone, Email, Url, Worktime;
        [JsonIgnore] public double Lat, Lon;
    }

    sealed class News
    {
        public int newsId;
        public string newsDate, title, content;
        public bool isImportant;
        public int newsCategoryId;
        public string newsCategoryDescr;
        [JsonIgnore] public int Mode, DealerId;
        [JsonIgnore] public string Url, Video;
    }

    sealed class DealerAction { public int actionId; public string descr, notes, actionImage; [JsonIgnore] public int DealerId; }

    sealed class Car
    {
        public int carId;
        public string vinNumber, CarDescr, ColorDescr, ColorValue, LicencePlate, ProductionYear, WarrantyBeginDate;
        public bool HasServiceEvent => ServiceEventInfo.Count > 0;
        public bool HasSurveySSI;
        public string surveyUrl = "", CarImage = State.Png;
        public List<Maintenance> MaintenanceInfo = new();
        public List<ServiceEvent> ServiceEventInfo = new();
        [JsonIgnore] public int FamilyId;
        [JsonIgnore] public Answers Ssi;
    }

    sealed class Maintenance
    {
        public int ColumnNumber, CarId, MonthQnt, CarPathQnt;
        public string Descr;
        public bool IsPassed, IsMissed, IsWarning;
        public string WorkorderNumber, DateClose, DealerDescr;
    }

    sealed class ServiceEvent { public int ServiceEventId, CarId; public string DocNumber, Header, Notes; }

    sealed class Row { public int rowId, typeId; public string typeDescr; public int number; public string code, descr; public double? qnt, totalSum; }

    sealed class WorkOrder
    {
        public int workOrderId, carId;
        public string dealerDescr, workorderNumber, vin, carDescr, licencePlate;
        public int odometer;
        public string reason, dateAccess, dateOpen, dateClose;
        public int typeId;
        public string typeDescr;
        public double? totalSum => rows.Sum(r => r.totalSum);
        public int csiStatusId;
        public string csiSurvayDate;
        public double? happyIndex;
        public string recommendation;
        public int? recommendationStatusId;
        public string surveyUrl = "";
        public List<Row> rows = new();
        [JsonIgnore] public Answers Survey = new();
    }

    // Survey answers as the app sends them: "questionId,score|" and "answerId,1|0,text|".
    sealed class Answers
    {
        public Dictionary<string, int> Happy = new();
        public Dictionary<string, (bool Checked, string Text)> Checked = new();

        public void Read(string hid, params string[] ads)
        {
            foreach (var r in Records(hid, 2))
                if (int.TryParse(r[1], out var v)) Happy[r[0]] = v;
            foreach (var ad in ads)
                foreach (var r in Records(ad, 3))
                    Checked[r[0]] = (r[1] == "1", r.Length > 2 ? r[2] : "");
        }

        static IEnumerable<string[]> Records(string s, int n) =>
            (s ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(',', n)).Where(x => x.Length > 1);
    }

    sealed class Booking
    {
        public int eventId;
        public string dealerDescr;
        public int carId;
        public string createDate, carDescr, vinNumber, licencePlate;
        public int miliage;
        public string yearProd, wishDate, wishTime, categoryDescr, notes;
    }

    sealed class Message { public int feedbackId, rowId; public string dateInsert, descr, fioShort; public bool isDealer, canDelete, isNewMessage; }

    sealed class Thread
    {
        public int Id, StatusId;
        public string Status, Date, Direction, Type, Reason;
        public Car Car;
        public Dealer Dealer;
        public List<Message> Messages = new();
    }

    sealed class BasketRow
    {
        public int RowId;
        public string Item, descr;
        public double Qnt, Price;
        public string ItemImage;
        public DateTime DateInsert;
        [JsonIgnore] public int DealerId;
    }

    sealed class Order { public int Id, DealerId; public string Notes; public List<BasketRow> Rows; public DateTime Date; }

    sealed class Part { public string Item, Descr; public int Mode; public int[] Families; public List<Stock> Stock = new(); }

    sealed class Stock { public Dealer Dealer; public double Price; public int Qnt; public DateTime Upload; }

    sealed class Operation { public int Family, GroupId, Id, Every; public string Group, Descr, Notes; public double Hours, Price; public bool Additional; }

    sealed class Document { public int FileId, Family, DocType; public string Title, Notes, Text; }

    sealed class User
    {
        public int Id, SetId = 1;
        public string Email, Password, Name, Sex, Birthday;
        public Dealer Dealer;
        public bool PersonalInfoEnable;
        public string PersonalInfoEnableDate;
        public List<Car> Cars = new();
        public HashSet<int> ReadNews = new();
        public List<WorkOrder> WorkOrders = new();
        public Booking Booking;
        public List<Thread> Threads = new();
        public List<BasketRow> Basket = new();
        public List<Order> Orders = new();
        public object PendingSurvey;
        public int PendingSurveyId;
        public List<(int Survey, int Option, int Ctid)> SurveyResults = new();
        public HashSet<(string Platform, string Token)> PushTokens = new();
        public List<(int Mode, DateTime Date)> Visits = new();
        public List<object> Cards = new();
    }

    sealed class State
    {
        // A 1x1 PNG: the images the app decodes from Base64.
        public const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";
        public const int PageSize = 10;

        public TimeSpan AccessTokenLifetime = TimeSpan.FromHours(1);
        public Dictionary<string, Token> Tokens = new();
        public List<User> Users = new();
        public List<Dealer> Dealers = new();
        public List<News> AllNews = new();
        public List<DealerAction> Actions = new();
        public List<Part> Parts = new();
        public List<Operation> Operations = new();
        public List<Document> Documents = new();
        public (int Id, string Descr)[] Families = { (1, "Седан S"), (2, "Кроссовер X") };
        public (int Id, string Descr)[] Categories = { (1, "Техническое обслуживание"), (2, "Ремонт"), (3, "Диагностика"), (9, "Выполнение рекомендации") };
        public int NextId = 1000;

        public State()
        {
            Dealer D(int point, int dealer, string descr, string city, string address, string code, string phone, double lat, double lon) =>
                new Dealer { dealerPointId = point, dealerId = dealer, descr = descr, city = city, address = address, dealerCode = code, Phone = phone,
                    Email = $"service{point}@dealer{dealer}.example", Url = $"https://dealer{dealer}.example", Worktime = "Пн-Пт 9:00-20:00, Сб 10:00-18:00", Lat = lat, Lon = lon };
            Dealers.AddRange(new[] {
                D(11, 1, "Автоцентр Север", "Москва", "ул. Лесная, 12", "MSK01", "+74950000011", 55.78, 37.59),
                D(12, 1, "Автоцентр Север (Юг)", "Москва", "Варшавское ш., 40", "MSK02", "+74950000012", 55.65, 37.62),
                D(21, 2, "Нева Моторс", "Санкт-Петербург", "Московский пр., 100", "SPB01", "+78120000021", 59.88, 30.32),
                D(31, 3, "Волга Авто", "Казань", "пр. Победы, 7", "KZN01", "+78430000031", 55.75, 49.2) });

            int id = 1;
            News N(int mode, int dealer, string date, string title, string content, bool important = false, string video = null) =>
                new News { newsId = id++, Mode = mode, DealerId = dealer, newsDate = date, title = title, content = content, isImportant = important,
                    newsCategoryId = mode, newsCategoryDescr = mode == 1 ? "Новости марки" : "Новости дилера", Url = $"https://news.example/{id - 1}", Video = video };
            AllNews.AddRange(new[] {
                N(1, 0, "20.05.2024", "Новый кроссовер X", "Представлено новое поколение кроссовера X.", true),
                N(1, 0, "12.05.2024", "Обновление мобильного приложения", "В приложении появилась корзина запчастей."),
                N(1, 0, "30.04.2024", "Весенний сервис", "Проверьте автомобиль после зимы.", video: "https://www.youtube.com/watch?v=spring"),
                N(1, 0, "15.04.2024", "Продлена гарантия", "Гарантия на новые автомобили — 5 лет."),
                // A video the app plays itself; nothing listens on the discard port, so the player gets no stream.
                N(1, 0, "01.04.2024", "Седан S: итоги года", "Седан S стал самым продаваемым в своём классе.", video: "http://127.0.0.1:9/sedan-s.mp4"),
                N(1, 0, "10.03.2024", "Сервисная кампания", "Обновление ПО блока управления двигателем."),
                N(2, 1, "18.05.2024", "Скидка на шиномонтаж", "До конца мая шиномонтаж со скидкой 20%."),
                N(2, 1, "02.05.2024", "Новый сервисный пост", "Открыт пост экспресс-обслуживания."),
                N(2, 2, "16.05.2024", "День открытых дверей", "Приглашаем на тест-драйв в субботу."),
                N(2, 3, "05.05.2024", "Сезонная проверка", "Бесплатная диагностика ходовой части.") });

            Actions.AddRange(new[] {
                new DealerAction { actionId = 1, DealerId = 1, descr = "Масло в подарок", notes = "При прохождении ТО-2 замена масла бесплатно.", actionImage = Png },
                new DealerAction { actionId = 2, DealerId = 1, descr = "Шиномонтаж -20%", notes = "До 31 мая.", actionImage = Png },
                new DealerAction { actionId = 3, DealerId = 2, descr = "Тест-драйв с подарком", notes = "Каждому участнику — брелок.", actionImage = Png } });

            // Spares (mode 3) and accessories (mode 2); each is stocked by some dealer points.
            string[] spares = { "Фильтр масляный", "Фильтр воздушный", "Фильтр салона", "Колодки тормозные передние", "Колодки тормозные задние",
                "Диск тормозной", "Свеча зажигания", "Ремень ГРМ", "Щётка стеклоочистителя", "Амортизатор передний", "Лампа фары", "Аккумулятор" };
            string[] accessories = { "Коврики салона", "Сетка в багажник", "Фаркоп", "Брызговики", "Подлокотник", "Чехол для ключа" };
            var upload = new DateTime(2024, 5, 20, 8, 0, 0);
            for (int i = 0; i < spares.Length * 2 + accessories.Length; i++)
            {
                bool spare = i < spares.Length * 2;
                int family = spare ? i % 2 + 1 : 0;
                var part = new Part { Mode = spare ? 3 : 2, Families = family == 0 ? new[] { 1, 2 } : new[] { family },
                    Item = $"{(spare ? "SP" : "AC")}{1000 + i}", Descr = spare ? $"{spares[i / 2]} ({Families[family - 1].Descr})" : accessories[i - spares.Length * 2] };
                for (int d = 0; d < Dealers.Count; d++)
                    if ((i + d) % 3 != 0)
                        part.Stock.Add(new Stock { Dealer = Dealers[d], Price = 500 + 150 * i + 40 * d, Qnt = (i + d) % 5 + 1, Upload = upload.AddDays(-d) });
                Parts.Add(part);
            }

            // Maintenance operations: an operation is done at every Every-th column of the service book.
            foreach (var (family, _) in Families)
            {
                double k = family == 1 ? 1 : 1.3;
                Operations.AddRange(new[] {
                    new Operation { Family = family, GroupId = 1, Group = "Двигатель", Id = 1, Descr = "Замена масла и масляного фильтра", Every = 1, Hours = 0.5, Price = 3500 * k },
                    new Operation { Family = family, GroupId = 1, Group = "Двигатель", Id = 2, Descr = "Замена воздушного фильтра", Every = 2, Hours = 0.3, Price = 1200 * k },
                    new Operation { Family = family, GroupId = 1, Group = "Двигатель", Id = 3, Descr = "Замена свечей зажигания", Every = 2, Hours = 0.6, Price = 2400 * k },
                    new Operation { Family = family, GroupId = 2, Group = "Ходовая часть", Id = 4, Descr = "Проверка тормозной системы", Every = 1, Hours = 0.4, Price = 900 * k },
                    new Operation { Family = family, GroupId = 2, Group = "Ходовая часть", Id = 5, Descr = "Замена тормозной жидкости", Every = 4, Hours = 0.7, Price = 2100 * k },
                    new Operation { Family = family, GroupId = 3, Group = "Дополнительно", Id = 6, Descr = "Замена фильтра салона", Every = 1, Hours = 0.2, Price = 1100 * k, Additional = true, Notes = "По желанию клиента" },
                    new Operation { Family = family, GroupId = 3, Group = "Дополнительно", Id = 7, Descr = "Очистка кондиционера", Every = 2, Hours = 0.5, Price = 2600 * k, Additional = true, Notes = "По желанию клиента" } });
                Documents.Add(new Document { FileId = 100 + family, Family = family, DocType = 1, Title = "Руководство по эксплуатации", Notes = "Издание 2024 года",
                    Text = $"Руководство по эксплуатации: {Families[family - 1].Descr}" });
            }
            Documents.Add(new Document { FileId = 200, Family = 0, DocType = 3, Title = "Гарантийная политика", Notes = "Условия гарантии", Text = "Гарантия на новые автомобили — 5 лет или 150 000 км." });

            Users.Add(SeedUser());
        }

        public User SeedUser()
        {
            var u = new User { Id = 1, Email = "demo@example.com", Password = "demo123", Name = "Иван Петров", Sex = "М", Birthday = "14.02.1985", Dealer = Dealers[0] };
            u.Cars.Add(new Car { carId = 501, FamilyId = 1, vinNumber = "XTS00000000000501", CarDescr = "Седан S 1.6 AT", ColorDescr = "Белый", ColorValue = "#FFFFFF",
                LicencePlate = "А123ВС777", ProductionYear = "2021", WarrantyBeginDate = "15.06.2021", Ssi = new Answers() });
            u.Cars.Add(new Car { carId = 502, FamilyId = 2, vinNumber = "XTX00000000000502", CarDescr = "Кроссовер X 2.0 AWD", ColorDescr = "Серый", ColorValue = "#808080",
                LicencePlate = "М456ОР777", ProductionYear = "2024", WarrantyBeginDate = "10.04.2024", HasSurveySSI = true, Ssi = new Answers() });
            var car = u.Cars[0];
            car.ServiceEventInfo.Add(new ServiceEvent { ServiceEventId = 1, CarId = 501, DocNumber = "SC-2024-03", Header = "Сервисная кампания", Notes = "Обновление ПО блока управления двигателем." });
            car.MaintenanceInfo.AddRange(new[] {
                new Maintenance { ColumnNumber = 1, CarId = 501, MonthQnt = 12, CarPathQnt = 15000, Descr = "ТО-1", IsPassed = true, WorkorderNumber = "ЗН-1001", DateClose = "20.06.2022", DealerDescr = Dealers[0].descr },
                new Maintenance { ColumnNumber = 2, CarId = 501, MonthQnt = 24, CarPathQnt = 30000, Descr = "ТО-2", IsPassed = true, WorkorderNumber = "ЗН-1042", DateClose = "11.07.2023", DealerDescr = Dealers[0].descr },
                new Maintenance { ColumnNumber = 3, CarId = 501, MonthQnt = 36, CarPathQnt = 45000, Descr = "ТО-3", IsWarning = true } });
            u.Cars[1].MaintenanceInfo.Add(new Maintenance { ColumnNumber = 1, CarId = 502, MonthQnt = 12, CarPathQnt = 15000, Descr = "ТО-1" });

            WorkOrder W(int id, Car c, string number, int odometer, string reason, string date, int csi, string reco, params Row[] rows) =>
                new WorkOrder { workOrderId = id, carId = c.carId, dealerDescr = Dealers[0].descr, workorderNumber = number, vin = c.vinNumber, carDescr = c.CarDescr,
                    licencePlate = c.LicencePlate, odometer = odometer, reason = reason, dateAccess = date, dateOpen = date, dateClose = date, typeId = 1, typeDescr = "Сервис",
                    csiStatusId = csi, recommendation = reco, recommendationStatusId = reco == null ? null : 0, rows = rows.ToList() };
            Row R(int id, int type, int number, string code, string descr, double qnt, double sum) =>
                new Row { rowId = id, typeId = type, typeDescr = type == 1 ? "Работы" : type == 2 ? "Запчасти" : "Прочее", number = number, code = code, descr = descr, qnt = qnt, totalSum = sum };
            u.WorkOrders.Add(W(7001, car, "ЗН-1001", 15120, "ТО-1", "20.06.2022", 2, null,
                R(1, 1, 1, "W01", "Замена масла и масляного фильтра", 1, 3500), R(2, 2, 2, "SP1000", "Фильтр масляный", 1, 500), R(3, 2, 3, "OIL5W30", "Масло моторное 5W-30, л", 4, 3200)));
            u.WorkOrders[0].Survey.Read("1,9|2,10|3,1|", "");
            u.WorkOrders[0].happyIndex = 9.5;
            u.WorkOrders[0].csiSurvayDate = "22.06.2022";
            u.WorkOrders[0].surveyUrl = "https://survey.example/csi/7001";
            u.WorkOrders.Add(W(7002, car, "ЗН-1042", 30210, "ТО-2", "11.07.2023", 1, "Заменить передние тормозные колодки",
                R(4, 1, 1, "W01", "Замена масла и масляного фильтра", 1, 3500), R(5, 1, 2, "W02", "Замена свечей зажигания", 1, 2400),
                R(6, 2, 3, "SP1012", "Свеча зажигания", 4, 2200), R(7, 3, 4, "ECO", "Утилизация отходов", 1, 300)));
            u.WorkOrders.Add(W(7003, u.Cars[1], "ЗН-1100", 1200, "Установка фаркопа", "02.05.2024", 0, null, R(8, 1, 1, "W10", "Установка фаркопа", 1, 6000)));

            var thread = new Thread { Id = 301, StatusId = 2, Status = "В работе", Date = "15.05.2024", Direction = "Сервис", Type = "Вопрос", Reason = null, Car = car, Dealer = Dealers[0] };
            thread.Messages.Add(new Message { feedbackId = 301, rowId = 1, dateInsert = "15.05.2024 10:12", descr = "Когда нужно проходить ТО-3?", fioShort = "Петров И.", canDelete = true });
            thread.Messages.Add(new Message { feedbackId = 301, rowId = 2, dateInsert = "15.05.2024 11:40", descr = "ТО-3 — через 45 000 км или 36 месяцев.", fioShort = "Мастер Смирнов А.", isDealer = true, isNewMessage = true });
            u.Threads.Add(thread);

            u.PendingSurveyId = 1;
            u.PendingSurvey = new { surveyId = 1, header = "Ваше мнение", question = "Удобно ли вам пользоваться приложением?", imageData = (string)null,
                surveyOptionList = new[] {
                    new { surveyId = 1, optionId = 1, optionText = "Да, удобно", isHighlighted = true, textColor = "#FFFFFF", extraActionType = "None", extraActionParameters = "" },
                    new { surveyId = 1, optionId = 2, optionText = "Есть предложения", isHighlighted = false, textColor = "#000000", extraActionType = "UrlRedirect", extraActionParameters = "https://feedback.example/app" } } };
            u.Cards.Add(new { CardForm = 1, Vin = car.vinNumber, CardNumber = "SARA-0000-0501", ExpireDate = (DateTime?)new DateTime(2026, 6, 15), description = "Помощь на дорогах", frontImageBase64 = Png, backImageBase64 = Png });
            u.Cards.Add(new { CardForm = 2, Vin = u.Cars[1].vinNumber, CardNumber = "SARA-0000-0502", ExpireDate = (DateTime?)new DateTime(2027, 4, 10), description = "Помощь на дорогах (премиум)", frontImageBase64 = Png, backImageBase64 = Png });
            return u;
        }

        public string Issue(User user, bool refresh)
        {
            var token = Guid.NewGuid().ToString("N");
            Tokens[token] = new Token { User = user, Refresh = refresh, Expires = refresh ? DateTime.MaxValue : DateTime.UtcNow + AccessTokenLifetime };
            return token;
        }

        public Token Find(string token, bool refresh) =>
            token != null && Tokens.TryGetValue(token, out var t) && t.Refresh == refresh && t.Expires > DateTime.UtcNow ? t : null;

        public IEnumerable<News> NewsList(int mode, int dealerId) => AllNews.Where(n => n.Mode == mode && (mode == 1 || n.DealerId == dealerId));

        public object NewsFull(News n, User u)
        {
            var list = NewsList(n.Mode, n.DealerId).ToList();
            int i = list.IndexOf(n);
            return new { n.newsId, n.newsDate, n.title, n.content, n.isImportant, n.newsCategoryId, n.newsCategoryDescr, newsImage1 = Png, newsImage2 = (string)null,
                newsImage3 = (string)null, newsUrl = n.Url, videoUrl = n.Video, isReaded = u != null && u.ReadNews.Contains(n.newsId),
                previousNewsId = i > 0 ? list[i - 1].newsId : (int?)null, nextNewsId = i < list.Count - 1 ? list[i + 1].newsId : (int?)null };
        }

        public object Notifications(User u)
        {
            int messages = u.Threads.Sum(t => t.Messages.Count(m => m.isDealer && m.isNewMessage));
            int events = u.Cars.Sum(c => c.ServiceEventInfo.Count);
            int news = NewsList(1, 0).Count(n => !u.ReadNews.Contains(n.newsId));
            int dealerNews = NewsList(2, u.Dealer.dealerId).Count(n => !u.ReadNews.Contains(n.newsId));
            int surveys = u.WorkOrders.Count(w => w.csiStatusId == 1);
            return new { setId = u.SetId, NewMessagesExists = messages > 0, CarServiceEventsExists = events > 0, NewNewsExists = news > 0, newDealerNewsExists = dealerNews > 0,
                newSurveyExists = surveys > 0, NewSurveySSIExists = u.Cars.Any(c => c.HasSurveySSI), newForumExists = false,
                DealerActionsExists = Actions.Any(a => a.DealerId == u.Dealer.dealerId), ServiceAppointmentExists = u.Booking != null,
                newMessagesQnt = messages, carServiceEventsQnt = events, newNewsQnt = news, NewDealerNewsQnt = dealerNews, newSurveyQnt = surveys, newForumQnt = 0 };
        }

        public static object Contacts(string descr, string city, string address, string phone, string email, string url, string worktime, double lat, double lon) =>
            new { commonInfo = new { descr, city, address, logoImage = Png, mapImage = Png, mapNotes = $"{city}, {address}", mapCoord1 = lat, mapCoord2 = lon,
                    worktimeNotes = worktime, contactNotes = "Звоните, мы на связи" },
                contactList = new[] { new { groupId = 1, info = address, notes = city }, new { groupId = 2, info = phone, notes = "Отдел сервиса" },
                    new { groupId = 3, info = email, notes = "E-mail" }, new { groupId = 4, info = url, notes = "Сайт" } } };

        public static object ThreadInfo(Thread t) =>
            new { feedbackId = t.Id, feedbackTypeDescr = t.Type, feedbackReasonDescr = t.Reason, dealerDescr = t.Dealer.descr, statusId = t.StatusId, statusDescr = t.Status,
                documentDate = t.Date, brandDescr = t.Car?.CarDescr.Split(' ')[0], modelDescr = t.Car?.CarDescr, versionDescr = t.Car?.ProductionYear, vinNumber = t.Car?.vinNumber,
                licensePlate = t.Car?.LicencePlate, hasNewMessages = t.Messages.Any(m => m.isDealer && m.isNewMessage), messagesCount = t.Messages.Count,
                messageText = t.Messages[0].descr, messageNotes = t.Messages[^1].descr, FeedbackDirectionDescr = t.Direction, MainFeedbackTypeDescr = t.Type,
                SubFeedbackReasonDescr = t.Reason };

        // Directions, their request types and the reasons of each type; a type without reasons has one with ReasonId null.
        public static readonly (int Direction, int Type, string Descr, bool ReasonRequired, (int? Id, string Descr)[] Reasons)[] Feedback = {
            (1, 1, "Вопрос", false, new (int?, string)[] { (null, "Без уточнения") }),
            (1, 2, "Жалоба", true, new (int?, string)[] { (1, "Качество работ"), (2, "Сроки работ"), (3, "Обслуживание") }),
            (2, 3, "Вопрос о покупке", false, new (int?, string)[] { (null, "Без уточнения") }),
            (2, 4, "Благодарность", false, new (int?, string)[] { (null, "Без уточнения") }) };
        public static readonly (int Id, string Descr)[] Directions = { (1, "Сервис"), (2, "Продажи") };

        static object Q(string id, string descr, int type, Answers a) =>
            new { questionId = id, descr, happyIndex = a.Happy.TryGetValue(id, out var h) ? h : (int?)null, answerTypeId = type, notes = (string)null };
        static object A(string id, string question, string descr, bool text, Answers a) =>
            new { answerId = id, questionId = question, descr, isTextAnswer = text, isChecked = a.Checked.TryGetValue(id, out var c) && c.Checked,
                textValue = a.Checked.TryGetValue(id, out var t) ? t.Text : null };
        static object S(string id, string master, string descr, int min, int max, string masterAnswer) =>
            new { questionId = id, masterQuestionId = master, descr, happyIndexMin = min, happyIndexMax = max, masterQuestionAnswerId = masterAnswer };

        // The work order survey: two 1-10 tables and one single choice; follow-ups for a low score or a "no".
        public static object Survey(Answers a) => new {
            primaryQuestionModelList = new[] { Q("1", "Оцените качество выполненных работ", 1, a), Q("2", "Оцените вежливость персонала", 1, a), Q("3", "Порекомендуете ли вы нас друзьям?", 2, a) },
            secondaryQuestionModelList = new[] { S("11", "1", "Что вам не понравилось?", 1, 6, null), S("31", "3", "Почему?", 0, 0, "302") },
            possibleAnswerModelList = new[] { A("301", "3", "Да", false, a), A("302", "3", "Нет", false, a), A("111", "11", "Долгое ожидание", false, a),
                A("112", "11", "Качество работ", false, a), A("113", "11", "Другое", true, a), A("311", "31", "Комментарий", true, a) } };

        public static readonly string[] SurveyTables = { "1", "2" };

        // The survey after a car's purchase.
        public static object SurveySsi(Car c) => new {
            HeaderText = "Оцените покупку автомобиля", CarDescr = c.CarDescr, IsReadOnlySurvey = !c.HasSurveySSI,
            primaryQuestionModelList = new[] { Q("101", "Оцените работу менеджера", 6, c.Ssi), Q("102", "Провели ли вам тест-драйв?", 2, c.Ssi), Q("103", "Что вам понравилось?", 3, c.Ssi) },
            primaryAnswerModelList = new[] { A("1021", "102", "Да", false, c.Ssi), A("1022", "102", "Нет", false, c.Ssi), A("1031", "103", "Скорость оформления", false, c.Ssi),
                A("1032", "103", "Вежливость", false, c.Ssi), A("1033", "103", "Другое", true, c.Ssi) },
            secondaryQuestionModelList = new[] { S("111", "101", "Что можно улучшить?", 1, 6, null) },
            possibleAnswerModelList = new[] { A("1111", "111", "Долгое оформление", false, c.Ssi), A("1112", "111", "Другое", true, c.Ssi) } };
    }
}

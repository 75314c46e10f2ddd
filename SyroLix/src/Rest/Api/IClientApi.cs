/*
 * Declares the signed-in REST calls as a Refit interface: each attribute gives the verb and route,
 * and placeholders in braces are filled, URL-escaped, from the parameters of the same name.
 * Parameters missing from a template are appended by Refit as extra query values, and null ones
 * are left out. Calls typed Task<string> hand back the raw body for the caller to parse and throw
 * ApiException on an error status; the three document calls return the whole HttpResponseMessage
 * so the file content can be read. The POST calls send their data in the query string, with no
 * body.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace SyroLix.Rest.Api
{
    /// <summary>
    /// Applies to every method below; the value names only the scheme, and the token itself has to
    /// come from the Refit settings the client is built with.
    /// </summary>
    [Headers("Authorization: Bearer")]
    public interface IClientApi
    {
        [Get("/api/ClientCars")]
        Task<string> ClientCars();
        
        [Post("/api/DeleteClientCar?cid={cid}")]
        Task<string> DeleteClientCar(int cid);
        
        [Post("/api/UpdateClientCar?cid={cid}&licPlate={licPlate}")]
        Task<string> UpdateClientCar(int cid, string licPlate);
        
        [Get("/api/GetSARACardsList")]
        Task<string> GetSARACardsList();
        
        [Get("/api/ClientInfo")]
        Task<string> ClientInfo();
        
        [Get("/api/ClientNotifications")]
        Task<string> ClientNotifications();
        
        [Get("/api/GetDealerActions")]
        Task<string> GetDealerActions();
        
        [Get("/api/GetCommunityList")]
        Task<string> GetCommunityList();
        
        /// <summary>
        /// mode is a NewsMode value cast to int, e.g. Dealer sends mode=2.
        /// </summary>
        [Get("/api/NewsGetLastNews?mode={mode}")]
        Task<string> NewsGetLastNews(int mode);
        
        [Get("/api/NewsGetAllNews?mode={mode}")]
        Task<string> NewsGetAllNews(int mode);
        
        [Get("/api/NewsGetNewsFullInfo?newsId={newsId}")]
        Task<string> NewsGetNewsFullInfo(int newsId);
        
        /// <summary>
        /// Paired with UnmarkNews; the news list view model picks one by the item's current read
        /// flag.
        /// </summary>
        [Post("/api/MarkNews?mode={mode}&newsId={newsId}")]
        Task<string> MarkNews(int mode, int newsId);
        
        [Post("/api/UnmarkNews?mode={mode}&newsId={newsId}")]
        Task<string> UnmarkNews(int mode, int newsId);
        
        [Get("/api/ServiceHistory")]
        Task<string> ServiceHistory();
        
        [Get("/api/WorkOrderInfo?wid={wid}")]
        Task<string> WorkOrderInfo(int wid);
        
        [Post("/api/ChangeWorkOrderRecommendationStatus?wid={wid}&statusId={statusId}")]
        Task<string> ChangeWorkOrderRecommendationStatus(int wid, int statusId);
        
        [Get("/api/GetServiceRecord")]
        Task<string> GetServiceRecord();
        
        [Get("/api/GetServiceRecordCategoryList")]
        Task<string> GetServiceRecordCategoryList();
        
        /// <summary>
        /// All eight values ride in the query, so free text such as note is URL-escaped rather than
        /// sent as a body.
        /// </summary>
        [Post("/api/SaveServiceRecord?carid={carid}&lp={lp}&m={m}&wd={wd}&wt={wt}&catid={catid}&contactTypeId={contactTypeId}&note={note}")]
        Task<string> SaveServiceRecord(int carid, string lp, string m, string wd, string wt, int catid, int contactTypeId, string note);
        
        [Post("/api/DeleteServiceRecord")]
        Task<string> DeleteServiceRecord();
        
        [Get("/api/GetMasterMessageList")]
        Task<string> GetMasterMessageList();
        
        [Get("/api/GetFeedbackSetData")]
        Task<string> GetFeedbackSetData();
        
        /// <summary>
        /// subRequestTypeId has no placeholder, so Refit adds it as &amp;subRequestTypeId=5 when
        /// given 5 and drops it entirely when null.
        /// </summary>
        [Post("/api/SendMasterMessage?carid={carid}&directionId={directionId}&mainRequestTypeId={mainRequestTypeId}&firstContactTypeId={firstContactTypeId}&msg={msg}")]
        Task<string> SendMasterMessage(int carid, int directionId, int mainRequestTypeId, int? subRequestTypeId, int firstContactTypeId, string msg);
        
        [Get("/api/GetMasterMessage?fid={fid}")]
        Task<string> GetMasterMessage(int fid);
        
        [Get("/api/GetSubMessageList?fid={fid}")]
        Task<string> GetSubMessageList(int fid);
        
        [Post("/api/SendSubMessage?fid={fid}&msg={msg}")]
        Task<string> SendSubMessage(int fid, string msg);
        
        [Get("/api/GetServiceIndicators")]
        Task<string> GetServiceIndicators();
        
        [Get("/api/GetDocuments")]
        Task<string> GetDocuments();
        
        /// <summary>
        /// The response comes back unread; the caller checks the status, reads the content and
        /// disposes the message.
        /// </summary>
        [Get("/api/GetUserManual?fileId={fileId}")]
        Task<HttpResponseMessage> GetUserManual(int fileId);
        
        [Get("/api/GetServiceBook?carId={carId}")]
        Task<HttpResponseMessage> GetServiceBook(int carId);
        
        [Get("/api/GetOtherDocument?fileId={fileId}")]
        Task<HttpResponseMessage> GetOtherDocument(int fileId);
        
        [Get("/api/GetDealerContacts")]
        Task<string> GetDealerContacts();
        
        [Get("/api/GetDistributorContacts")]
        Task<string> GetDistributorContacts();
        
        [Get("/api/GetDealerList")]
        Task<string> GetDealerList();
        
        [Post("/api/ChangeDealer?dealerpointId={dealerpointId}")]
        Task<string> ChangeDealer(int dealerpointId);
        
        [Get("/api/GetSurvayInfoList?wid={wid}")]
        Task<string> GetSurvayInfoList(int wid);
        
        /// <summary>
        /// ctid has no placeholder and is added to the query only when not null;
        /// SendSurvayInfoSSIList treats its ctid the same way.
        /// </summary>
        [Post("/api/SendSurvayInfoList?wid={wid}&hid={hid}&ad={ad}")]
        Task<string> SendSurvayInfoList(int wid, string hid, string ad, int? ctid);
        
        [Get("/api/GetSurvayInfoSSIList?did={did}")]
        Task<string> GetSurvayInfoSSIList(int did);
        
        [Post("/api/SendSurvayInfoSSIList?did={did}&hid={hid}&pad={pad}&ad={ad}")]
        Task<string> SendSurvayInfoSSIList(int did, string hid, string pad, string ad, int? ctid);
        
        [Get("/api/GetCarFamilyList")]
        Task<string> GetCarFamilyList();
        
        [Get("/api/GetMaintenanceInfo?serviceBookId={serviceBookId}&serviceBookColumnId={serviceBookColumnId}&withAdditionalService={withAdditionalService}")]
        Task<string> GetMaintenanceInfo(int serviceBookId, int serviceBookColumnId, bool withAdditionalService);
        
        /// <summary>
        /// platform and token go in the query; DeletePushToken takes the same pair.
        /// </summary>
        [Post("/api/SendPushToken?platform={platform}&token={token}")]
        Task<string> SendPushToken(string platform, string token);
        
        [Post("/api/DeletePushToken?platform={platform}&token={token}")]
        Task<string> DeletePushToken(string platform, string token);
        
        [Post("/api/TrackClientAccess?mode={mode}")]
        Task<string> TrackClientAccess(int mode);
        
        [Post("/api/AgreePersonalData")]
        Task<string> AgreePersonalData();
        
        [Post("/api/DeleteAccount")]
        Task<string> DeleteAccount();
        
        /// <summary>
        /// sortMode defaults to 0 and is always sent, so callers that omit it still ask for sort
        /// mode 0.
        /// </summary>
        [Get("/api/GetPartInfoList?items={items}&description={description}&mode={mode}&matchMyCarsOnly={matchMyCarsOnly}&pageNumber={pageNumber}&sortMode={sortMode}")]
        Task<string> GetPartInfoList(string items, string description, int mode, bool matchMyCarsOnly, int pageNumber, int sortMode = 0);
        
        [Get("/api/GetPartDealerData?item={item}")]
        Task<string> GetPartDealerData(string item);
        
        [Get("/api/GetBasket")]
        Task<string> GetBasket();
        
        [Post("/api/AddItemToBasket?dealerId={dealerId}&item={item}")]
        Task<string> AddItemToBasket(int dealerId, string item);
        
        [Post("/api/ChangeBasket?rowId={rowId}&qnt={qnt}")]
        Task<string> ChangeBasket(int rowId, double qnt);
        
        /// <summary>
        /// rowId has no placeholder, so it travels as a query value; a null rowId leaves the query
        /// empty.
        /// </summary>
        [Post("/api/DeleteItemFromBasket")]
        Task<string> DeleteItemFromBasket(int? rowId);
        
        [Post("/api/CreateItemOrder?dealerId={dealerId}&notes={notes}")]
        Task<string> CreateItemOrder(int dealerId, string notes);
        
        [Get("/api/GetClientSurvay")]
        Task<string> GetClientSurvay();
        
        [Post("/api/SetClientSurvayResult?sid={sid}&oid={oid}&ctid={ctid}")]
        Task<string> SetClientSurvayResult(int sid, int oid, int ctid);
    }
}

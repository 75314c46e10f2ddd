namespace Refit.Implementation;

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[global::System.Diagnostics.DebuggerNonUserCode]
[global::SyroLixRefitInternalGenerated.Preserve]
[global::System.Reflection.Obfuscation(Exclude=true)]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
internal static partial class GeneratedSyroLix
{
    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::SyroLixRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    class SyroLixRestApiIClientApi : global::SyroLix.Rest.Api.IClientApi
    {
        
        /// <inheritdoc />
        public global::System.Net.Http.HttpClient Client { get; }

        readonly global::Refit.IRequestBuilder requestBuilder;


        /// <inheritdoc />
        public SyroLixRestApiIClientApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> ClientCars()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ClientCars", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> DeleteClientCar(int cid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteClientCar", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{cid});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> UpdateClientCar(int cid, string licPlate)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateClientCar", new global::System.Type[]{typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{cid,licPlate});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetSARACardsList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSARACardsList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> ClientInfo()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ClientInfo", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> ClientNotifications()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ClientNotifications", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetDealerActions()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDealerActions", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetCommunityList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetCommunityList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> NewsGetLastNews(int mode)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("NewsGetLastNews", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{mode});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> NewsGetAllNews(int mode)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("NewsGetAllNews", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{mode});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> NewsGetNewsFullInfo(int newsId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("NewsGetNewsFullInfo", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{newsId});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> MarkNews(int mode, int newsId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("MarkNews", new global::System.Type[]{typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{mode,newsId});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> UnmarkNews(int mode, int newsId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UnmarkNews", new global::System.Type[]{typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{mode,newsId});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> ServiceHistory()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ServiceHistory", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> WorkOrderInfo(int wid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("WorkOrderInfo", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{wid});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> ChangeWorkOrderRecommendationStatus(int wid, int statusId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ChangeWorkOrderRecommendationStatus", new global::System.Type[]{typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{wid,statusId});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetServiceRecord()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetServiceRecord", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetServiceRecordCategoryList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetServiceRecordCategoryList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> SaveServiceRecord(int carid, string lp, string m, string wd, string wt, int catid, int contactTypeId, string note)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SaveServiceRecord", new global::System.Type[]{typeof(int),typeof(string),typeof(string),typeof(string),typeof(string),typeof(int),typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{carid,lp,m,wd,wt,catid,contactTypeId,note});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> DeleteServiceRecord()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteServiceRecord", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetMasterMessageList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetMasterMessageList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetFeedbackSetData()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetFeedbackSetData", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> SendMasterMessage(int carid, int directionId, int mainRequestTypeId, int? subRequestTypeId, int firstContactTypeId, string msg)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendMasterMessage", new global::System.Type[]{typeof(int),typeof(int),typeof(int),typeof(int?),typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{carid,directionId,mainRequestTypeId,subRequestTypeId,firstContactTypeId,msg});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetMasterMessage(int fid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetMasterMessage", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{fid});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetSubMessageList(int fid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSubMessageList", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{fid});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> SendSubMessage(int fid, string msg)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendSubMessage", new global::System.Type[]{typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{fid,msg});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetServiceIndicators()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetServiceIndicators", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetDocuments()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDocuments", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> GetUserManual(int fileId)
        {
            return (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetUserManual", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{fileId});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> GetServiceBook(int carId)
        {
            return (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetServiceBook", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{carId});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> GetOtherDocument(int fileId)
        {
            return (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetOtherDocument", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{fileId});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetDealerContacts()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDealerContacts", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetDistributorContacts()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDistributorContacts", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetDealerList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDealerList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> ChangeDealer(int dealerpointId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ChangeDealer", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{dealerpointId});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetSurvayInfoList(int wid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSurvayInfoList", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{wid});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> SendSurvayInfoList(int wid, string hid, string ad, int? ctid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendSurvayInfoList", new global::System.Type[]{typeof(int),typeof(string),typeof(string),typeof(int?)}, null)).Invoke(Client, new object[]{wid,hid,ad,ctid});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetSurvayInfoSSIList(int did)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSurvayInfoSSIList", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{did});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> SendSurvayInfoSSIList(int did, string hid, string pad, string ad, int? ctid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendSurvayInfoSSIList", new global::System.Type[]{typeof(int),typeof(string),typeof(string),typeof(string),typeof(int?)}, null)).Invoke(Client, new object[]{did,hid,pad,ad,ctid});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetCarFamilyList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetCarFamilyList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetMaintenanceInfo(int serviceBookId, int serviceBookColumnId, bool withAdditionalService)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetMaintenanceInfo", new global::System.Type[]{typeof(int),typeof(int),typeof(bool)}, null)).Invoke(Client, new object[]{serviceBookId,serviceBookColumnId,withAdditionalService});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> SendPushToken(string platform, string token)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendPushToken", new global::System.Type[]{typeof(string),typeof(string)}, null)).Invoke(Client, new object[]{platform,token});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> DeletePushToken(string platform, string token)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeletePushToken", new global::System.Type[]{typeof(string),typeof(string)}, null)).Invoke(Client, new object[]{platform,token});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> TrackClientAccess(int mode)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("TrackClientAccess", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{mode});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> AgreePersonalData()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("AgreePersonalData", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> DeleteAccount()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteAccount", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetPartInfoList(string items, string description, int mode, bool matchMyCarsOnly, int pageNumber, int sortMode)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPartInfoList", new global::System.Type[]{typeof(string),typeof(string),typeof(int),typeof(bool),typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{items,description,mode,matchMyCarsOnly,pageNumber,sortMode});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetPartDealerData(string item)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPartDealerData", new global::System.Type[]{typeof(string)}, null)).Invoke(Client, new object[]{item});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetBasket()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetBasket", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> AddItemToBasket(int dealerId, string item)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("AddItemToBasket", new global::System.Type[]{typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{dealerId,item});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> ChangeBasket(int rowId, double qnt)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ChangeBasket", new global::System.Type[]{typeof(int),typeof(double)}, null)).Invoke(Client, new object[]{rowId,qnt});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> DeleteItemFromBasket(int? rowId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteItemFromBasket", new global::System.Type[]{typeof(int?)}, null)).Invoke(Client, new object[]{rowId});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> CreateItemOrder(int dealerId, string notes)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CreateItemOrder", new global::System.Type[]{typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{dealerId,notes});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetClientSurvay()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetClientSurvay", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> SetClientSurvayResult(int sid, int oid, int ctid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SetClientSurvayResult", new global::System.Type[]{typeof(int),typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{sid,oid,ctid});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.ClientCars()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ClientCars", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.DeleteClientCar(int cid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteClientCar", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{cid});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.UpdateClientCar(int cid, string licPlate)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateClientCar", new global::System.Type[]{typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{cid,licPlate});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetSARACardsList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSARACardsList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.ClientInfo()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ClientInfo", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.ClientNotifications()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ClientNotifications", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetDealerActions()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDealerActions", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetCommunityList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetCommunityList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.NewsGetLastNews(int mode)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("NewsGetLastNews", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{mode});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.NewsGetAllNews(int mode)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("NewsGetAllNews", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{mode});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.NewsGetNewsFullInfo(int newsId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("NewsGetNewsFullInfo", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{newsId});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.MarkNews(int mode, int newsId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("MarkNews", new global::System.Type[]{typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{mode,newsId});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.UnmarkNews(int mode, int newsId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UnmarkNews", new global::System.Type[]{typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{mode,newsId});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.ServiceHistory()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ServiceHistory", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.WorkOrderInfo(int wid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("WorkOrderInfo", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{wid});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.ChangeWorkOrderRecommendationStatus(int wid, int statusId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ChangeWorkOrderRecommendationStatus", new global::System.Type[]{typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{wid,statusId});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetServiceRecord()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetServiceRecord", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetServiceRecordCategoryList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetServiceRecordCategoryList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.SaveServiceRecord(int carid, string lp, string m, string wd, string wt, int catid, int contactTypeId, string note)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SaveServiceRecord", new global::System.Type[]{typeof(int),typeof(string),typeof(string),typeof(string),typeof(string),typeof(int),typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{carid,lp,m,wd,wt,catid,contactTypeId,note});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.DeleteServiceRecord()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteServiceRecord", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetMasterMessageList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetMasterMessageList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetFeedbackSetData()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetFeedbackSetData", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.SendMasterMessage(int carid, int directionId, int mainRequestTypeId, int? subRequestTypeId, int firstContactTypeId, string msg)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendMasterMessage", new global::System.Type[]{typeof(int),typeof(int),typeof(int),typeof(int?),typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{carid,directionId,mainRequestTypeId,subRequestTypeId,firstContactTypeId,msg});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetMasterMessage(int fid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetMasterMessage", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{fid});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetSubMessageList(int fid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSubMessageList", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{fid});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.SendSubMessage(int fid, string msg)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendSubMessage", new global::System.Type[]{typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{fid,msg});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetServiceIndicators()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetServiceIndicators", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetDocuments()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDocuments", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> global::SyroLix.Rest.Api.IClientApi.GetUserManual(int fileId)
        {
            return (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetUserManual", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{fileId});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> global::SyroLix.Rest.Api.IClientApi.GetServiceBook(int carId)
        {
            return (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetServiceBook", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{carId});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage> global::SyroLix.Rest.Api.IClientApi.GetOtherDocument(int fileId)
        {
            return (global::System.Threading.Tasks.Task<global::System.Net.Http.HttpResponseMessage>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetOtherDocument", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{fileId});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetDealerContacts()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDealerContacts", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetDistributorContacts()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDistributorContacts", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetDealerList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDealerList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.ChangeDealer(int dealerpointId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ChangeDealer", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{dealerpointId});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetSurvayInfoList(int wid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSurvayInfoList", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{wid});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.SendSurvayInfoList(int wid, string hid, string ad, int? ctid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendSurvayInfoList", new global::System.Type[]{typeof(int),typeof(string),typeof(string),typeof(int?)}, null)).Invoke(Client, new object[]{wid,hid,ad,ctid});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetSurvayInfoSSIList(int did)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSurvayInfoSSIList", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{did});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.SendSurvayInfoSSIList(int did, string hid, string pad, string ad, int? ctid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendSurvayInfoSSIList", new global::System.Type[]{typeof(int),typeof(string),typeof(string),typeof(string),typeof(int?)}, null)).Invoke(Client, new object[]{did,hid,pad,ad,ctid});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetCarFamilyList()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetCarFamilyList", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetMaintenanceInfo(int serviceBookId, int serviceBookColumnId, bool withAdditionalService)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetMaintenanceInfo", new global::System.Type[]{typeof(int),typeof(int),typeof(bool)}, null)).Invoke(Client, new object[]{serviceBookId,serviceBookColumnId,withAdditionalService});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.SendPushToken(string platform, string token)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendPushToken", new global::System.Type[]{typeof(string),typeof(string)}, null)).Invoke(Client, new object[]{platform,token});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.DeletePushToken(string platform, string token)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeletePushToken", new global::System.Type[]{typeof(string),typeof(string)}, null)).Invoke(Client, new object[]{platform,token});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.TrackClientAccess(int mode)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("TrackClientAccess", new global::System.Type[]{typeof(int)}, null)).Invoke(Client, new object[]{mode});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.AgreePersonalData()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("AgreePersonalData", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.DeleteAccount()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteAccount", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetPartInfoList(string items, string description, int mode, bool matchMyCarsOnly, int pageNumber, int sortMode)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPartInfoList", new global::System.Type[]{typeof(string),typeof(string),typeof(int),typeof(bool),typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{items,description,mode,matchMyCarsOnly,pageNumber,sortMode});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetPartDealerData(string item)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPartDealerData", new global::System.Type[]{typeof(string)}, null)).Invoke(Client, new object[]{item});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetBasket()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetBasket", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.AddItemToBasket(int dealerId, string item)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("AddItemToBasket", new global::System.Type[]{typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{dealerId,item});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.ChangeBasket(int rowId, double qnt)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ChangeBasket", new global::System.Type[]{typeof(int),typeof(double)}, null)).Invoke(Client, new object[]{rowId,qnt});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.DeleteItemFromBasket(int? rowId)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteItemFromBasket", new global::System.Type[]{typeof(int?)}, null)).Invoke(Client, new object[]{rowId});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.CreateItemOrder(int dealerId, string notes)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CreateItemOrder", new global::System.Type[]{typeof(int),typeof(string)}, null)).Invoke(Client, new object[]{dealerId,notes});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.GetClientSurvay()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetClientSurvay", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IClientApi.SetClientSurvayResult(int sid, int oid, int ctid)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SetClientSurvayResult", new global::System.Type[]{typeof(int),typeof(int),typeof(int)}, null)).Invoke(Client, new object[]{sid,oid,ctid});
        }
    }
}

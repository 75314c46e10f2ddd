/*
 * Holds app-wide configuration values: service hosts taken from environment variables with fixed
 * fallbacks, HTTP status codes kept as text, the recommendation status enum, cache keys,
 * navigation and popup parameter keys, and timing values. All members are constants or static
 * readonly fields, so hosts are read once when the type is first used.
 */
using System;

namespace SyroLix
{
    public static class Constants
    {
        /// <summary>
        /// Both hosts are read once at type initialisation. The fallback applies only when the
        /// variable isn't set, so later changes to the environment have no effect.
        /// </summary>
        public static readonly string GUEST_BASE_HOST = Environment.GetEnvironmentVariable("SYROLIX_GUEST_BASE_HOST") ?? "https://auth.backend.example";
        public static readonly string BASE_HOST = Environment.GetEnvironmentVariable("SYROLIX_BASE_HOST") ?? "https://pro.api.prod.backend.example";

        public const string PERSONAL_DATA_FILENAME = "personal_data.html";

        public const string SERVICE_CALC_URL = "https://lk.carbrand.example/calc";

        /// <summary>
        /// Status codes are strings, so they compare as text and won't match an int status such as
        /// 401.
        /// </summary>
        public const string SERVER_ERROR_CODE_401 = "401";
        public const string SERVER_ERROR_CODE_403 = "403";
        public const string SERVER_ERROR_CODE_503 = "503";
        public const string SERVER_ERROR_CODE_429 = "429";

        /// <summary>
        /// Integer values let the status map onto numeric fields; changing a number alters what
        /// existing numeric data means.
        /// </summary>
        public enum WorkOrderRecommendationStatus
        {
            /// <summary>
            /// None = -1 lies outside the real states 0 to 2, leaving 0 to mean "not done".
            /// </summary>
            None = -1,
            NotDone = 0, // Не выполнена
            DoneOfficial = 1, // Выполнена в сервисе OFFICIAL
            DoneAnother = 2, // Выполнена в иной сервиса кроме OFFICIAL
        }
        
        /// <summary>
        /// Cache keys act as identifiers, so two lookups with the same string share one cache
        /// entry.
        /// </summary>
        public const string GET_CARS_CACHE_KEY = "GetCars";
        public const string GET_SERVICE_RECORD_CATEGORY_LIST = "GetServiceRecordCategoryList";
        public const string GET_RENOVATION_HISTORY = "GetRenovationHistory";
        
        /// <summary>
        /// The {0} placeholder is filled with a news mode via string formatting, giving one key per
        /// mode: mode 2 yields "GetAllNews&amp;mode=2".
        /// </summary>
        public const string TEMPLATE_GET_ALL_NEWS = "GetAllNews&mode={0}";
        public const string TEMPLATE_GET_LATEST_NEWS = "GetLatestNews&mode={0}";
        
        public const string TEMPLATE_GET_DEALER_ACTIONS = "GetDealerActions";
        public const string GET_FEEDBACK_SET_DATA = "GetFeedbackSetData";
        public const string GET_MASTER_MESSAGE_LIST = "GetMasterMessageList";
        
        public const string GET_DOCUMENTS_CACHE_KEY = "GetDocuments";
        
        public const string GET_DEALER_CONTACTS_CACHE_KEY = "GetDealerContacts";
        public const string GET_DISTRIBUTOR_CONTACTS_CACHE_KEY = "GetDistributorContacts";
        public const string GET_DEALERS_LIST_CACHE_KEY = "GetDealersList";
        
        public const string GET_CAR_FAMILY_LIST_CACHE_KEY = "GetCarFamilyList";
        public const string GET_MAINTENACE_INFO_CACHE_KEY = "GetMaintenanceInfo";

        public const string GET_COMMUNITY_LIST_KEY = "GetCommunityInfo";

        public const string GET_SARACARD_LIST_KEY = "GetSaraCardInfo";
       
        
        #region Navigation PageParameters
        /// <summary>
        /// Key names must match exactly between the page passing a parameter and the page reading
        /// it; renaming one side breaks the lookup silently.
        /// </summary>
        public const string INDICATOR_ID = "IndicatorId";
        public const string INDICATOR_GROUP_ID = "IndicatorGroupId";
        public const string CURRENT_RENOVATION_HISTORY_ID = "CurrentRenovationHistoryId";
        public const string MASTER_MESSAGE_ID = "MasterMessageId";
        public const string CURRENT_NEWS_MODE = "CurrentNewsMode";
        public const string CURRENT_NEWS_ID = "CurrentNewsId";
        public const string SERVICE_RECORD_ID = "ServiceRecordId";
        public const string CAR_SELL_DOCUMENT_ID = "CarSellDocumentId";
        public const string SERVICE_RECORD_INFO = "ServiceRecordInfo";
        public const string READONLY_SURVEY = "IsReadOnlySurvey";
        #endregion
        
        #region PopupPageParameter
        
        /// <summary>
        /// Keys for parameters handed to popups, under the same matching rule as the navigation
        /// keys.
        /// </summary>
        public const string TITLE_TEXT = "TitleText";
        public const string FILE_NAME = "FileName";
        public const string DEALER_ID = "DealerId";
        public const string CATEGORY_ID = "CategoryId";
        public const string NOTES = "Notes";
        #endregion
        
        /// <summary>
        /// A fixed one-second span.
        /// </summary>
        public static readonly TimeSpan InputReactionDelay = TimeSpan.FromSeconds(1);

        public const int ServiceRecommendationCategoryId = 9;

        /// <summary>
        /// A fixed 250 ms span.
        /// </summary>
        public static readonly TimeSpan ChainsAwaitingDelay = TimeSpan.FromMilliseconds(250);
    }
}

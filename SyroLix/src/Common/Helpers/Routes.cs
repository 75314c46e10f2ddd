/*
 * Holds the route names used for page navigation as string constants, plus a helper that turns a
 * name into an absolute route.
 */
namespace SyroLix.Common.Helpers
{
    public static class Routes
    {
        /// <summary>
        /// Unlike the other constants, this one is a relative path of two dots rather than a page
        /// name.
        /// </summary>
        public const string BACK = "..";
        
        /// <summary>
        /// These are compile-time constants, so their values are copied into every assembly that
        /// uses them. Changing a value needs those assemblies rebuilt.
        /// </summary>
        public const string HOME_PAGE_NEWS = "HomePageNews";
        public const string HOME_PAGE_SERVICE = "HomePageService";
        public const string HOME_PAGE_CONTACTS = "HomePageContacts";
        public const string LAST_ROOT_PAGE = "LastRootPage";
        public const string WELCOME_PAGE = "WelcomePage";
        /// <summary>
        /// The value, not the constant name, is the route string. Here the two are worded
        /// differently (LastNewsDistributorPage), so search by value when tracing where a route is
        /// used.
        /// </summary>
        public const string LAST_DISTRIBUTOR_NEWS_PAGE = "LastNewsDistributorPage";
        public const string LAST_DEALER_NEWS_PAGE = "LastNewsDealerPage";
        public const string DOCUMENTS_PAGE = "DocumentsPage";
        public const string INDICATORS_PAGE = "IndicatorsPage";
        public const string ALL_NEWS_PAGE = "AllNewsPage";
        public const string FULL_INFO_NEWS_PAGE = "FullInfoNewsPage";
        public const string MY_CAR_PAGE = "MyCarPage";
        
        /// <summary>
        /// The constant is MAIN_RENOVATION_HISTORY_PAGE but its value carries no Main prefix.
        /// </summary>
        public const string MAIN_RENOVATION_HISTORY_PAGE = "RenovationHistoryPage";
        public const string FULL_INFO_RENOVATION_HISTORY_PAGE = "FullInfoRenovationHistoryPage";
        public const string SERVICE_RECORD_PAGE = "ServiceRecordPage";

        public const string DEALER_MASTER_MESSAGES_PAGE = "DealerMasterMessageListPage";
        /// <summary>
        /// This value has no Page suffix, unlike the message routes on either side of it.
        /// </summary>
        public const string DEALER_NEW_MASTER_MESSAGE_PAGE = "DealerNewMasterMessage";
        public const string DEALER_SUB_MESSAGES_PAGE = "DealerSubMessageChatPage";
        
        public const string SERVICE_INDICATOR_INFO_PAGE = "ServiceIndicatorInfoPage";
        
        public const string CONTACTS_DISTRIBUTOR_PAGE = "ContactsDistributorPage";
        public const string CONTACTS_DEALER_PAGE = "ContactsDealerPage";
        public const string SEARCH_DEALER_PAGE = "SearchDealerPage";

        public const string SURVEY_PAGE = "SurveyPage";
        public const string SSI_SURVEY_PAGE = "SSISurveyPage";
        
        public const string MAINTENANCE_CALCULATE_PAGE = "MaintenanceCalculatePage";
        public const string COMMUNITY_PAGE = "CommunityPage";
        public const string SETTINGS_PAGE = "SettingsPage";
        public const string LANGUAGE_SELECT_PAGE = "LanguageSelectPage";
        public const string COLOR_THEME_SELECT_PAGE = "ColorThemeSelectPage";
        public const string PUSH_SETTINGS_PAGE = "PushSettingsPage";
        public const string PERSONAL_INFO_PAGE = "PersonalInfoPage";
        public const string ABOUT_PAGE = "AboutPage";
        public const string TEXT_INFO_PAGE = "TextInfoPage";
        public const string BUG_REPORT_PAGE = "BugReportPage";
        public const string SPARES_AND_ACCESSORIES_PAGE = "SparesAndAccessoriesPage";
        public const string PART_DEALER_DATA_PAGE = "PartDealerDataPage";

        public const string BASKET_PAGE = "BasketPage";
        public const string ORDER_PAGE = "OrderPage";
        public const string ORDER_COMPLETED_PAGE = "OrderCompletedPage";

        public const string WEB_PAGE = "WebPage";
        public const string DEALER_ACTIONS = "DealerActions";
        /// <summary>
        /// The name mixes cases (SARACard_PAGE) but holds the plain string SARACardPage.
        /// </summary>
        public const string SARACard_PAGE = "SARACardPage";
        
        #region helpers

        /// <summary>
        /// Prefixes the route with two slashes, so WELCOME_PAGE becomes //WelcomePage. A null route
        /// gives just // because string concatenation treats null as empty.
        /// </summary>
        public static string GetAbsoluteRoute(string route)
        {
            return "//" + route;
        }

        #endregion
    }
}

/*
 * Holds relative API route strings as static fields that can be read without an instance. Every
 * path shares the same prefix, so moving the API means editing each field.
 */
namespace ObleRix.Services
{
    class AppContent
    {
        /// <summary>
        /// These fields are static and not readonly, so assigning one anywhere changes the path for
        /// every later reader.
        /// </summary>
        public static string  Post_Login = "DraderexPublish/api/Login";
        public static string Post_NewUser = "DraderexPublish/api/Register";
        public static string Get_FillCountries = "DraderexPublish/api/FillCountries";
        /// <summary>
        /// Paths ending in '?' are incomplete until a query string is appended after them.
        /// </summary>
        public static string Get_FillCities = "DraderexPublish/api/FillCities?";
        public static string Get_FillArea = "DraderexPublish/api/FillArea?";
        public static string Get_GetLookUpImageSlider = "DraderexPublish/api/GetLookUpImageSlider";
        public static string Get_GetAllLocation = "DraderexPublish/api/GetAllLocation?";
        public static string Get_GetAllLocationByNearBy = "DraderexPublish/api/GetAllLocationByNearBy?";
        public static string Get_TypeService = "DraderexPublish/api/GetLookUpByConnectedBy?";
        public static string Get_FormData = "DraderexPublish/api/GetFormTemplateByFormIdAsData?";
        public static string Post_PreViewData = "DraderexPublish/api/PreViewInfoWithTemplate";
        public static string Post_CreateData = "DraderexPublish/api/Create";


    }
}

/*
 * Returns the "NetsisEntegrasyon" connection string from the application configuration; without
 * that entry, this throws NullReferenceException.
 */
namespace NetsisEntegrasyon.DataLayer
{
    using System.Configuration;

    public class Settings
    {
        /// <summary>
        /// Web.config'deki "NetsisEntegrasyon" bağlantı cümlesi.
        /// </summary>
        public static string GetConnectionString()
        {
            return ConfigurationManager.ConnectionStrings["NetsisEntegrasyon"].ConnectionString;
        }
    }
}

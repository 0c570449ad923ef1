/*
 * Reads the site-wide settings: the admin database connection name, the stack-trace switch that
 * ErrorLog compares with "ON", and the log folder; missing keys give null.
 */
using System;
using System.Configuration;

namespace FT.GenericBL
{
    public class GenericConfigManager
    {
        public static string WEBADMIN_CONN_STRING
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["WEBADMIN_CONN_STRING"]); }
        }

        public static string EXCEPTION_STACKTRACE_STATUS
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]); }
        }

        /// <summary>
        /// LogWriter combines this with the application base directory.
        /// </summary>
        public static string LOG_FOLDER
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["LOG_FOLDER"]); }
        }
    }
}

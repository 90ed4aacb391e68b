using System;
using System.ComponentModel;

namespace BRITEREX.Common
{
    /// <summary>
    /// An error the terminal reports to the user, with the failure that caused it.
    /// </summary>
    public class OException : Exception
    {
        public OException(string message, Exception inner, bool isWarning) : base(message, inner)
        {
        }
    }

    public static class FormHelper
    {
        /// <summary>
        /// True only while a designer hosts the control.
        /// </summary>
        public static bool IsDesignMode()
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }
    }
}

using System;
using System.Collections.Generic;

namespace BRITEREX.GlobalContext
{
    /// <summary>
    /// The terminal's service locator: the start registers each service once, the screens get it
    /// by its type.
    /// </summary>
    public static class GContext
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static void Register<T>(T service)
        {
            services[typeof(T)] = service;
        }

        public static T Get<T>()
        {
            return (T)services[typeof(T)];
        }
    }

    /// <summary>
    /// The signed-in operator, as the trading server describes it.
    /// </summary>
    public class OperatorInfo
    {
        public int CompanyId { get; set; }
        public bool CombiEnable { get; set; }
        /// <summary>Granted menu numbers, comma separated.</summary>
        public string Menus { get; set; }
    }

    public interface IAppSession
    {
        OperatorInfo OperatorInfo { get; }
    }

    public class AppSession : IAppSession
    {
        public OperatorInfo OperatorInfo { get; set; }
    }
}

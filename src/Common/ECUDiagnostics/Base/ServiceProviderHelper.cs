/// <summary>
///  This Example shows how to retrieve an implementation of an interface provided by ControlDesk using ServiceProvider. 
/// </summary>
using torneTec.Common.ServiceProviderInterfaces;

namespace torneTec.Common.ECUDiagnostics.Base
{
    internal class ServiceProviderHelper
    {
        /// <summary>
        /// Returns the first registered service assignable to T, or default(T) when there is none.
        /// A new ServiceProvider is built on every call.
        /// </summary>
        public static T GetService<T>()
        {
            T obj = default(T);
            foreach (ISpService item in new torneTec.Common.ServiceProvider.ServiceProvider().Services)
            {
                if (item.Service is T)
                {
                    obj = (T)item.Service;
                    break;
                }
            }
            return obj;
        }
    }
}

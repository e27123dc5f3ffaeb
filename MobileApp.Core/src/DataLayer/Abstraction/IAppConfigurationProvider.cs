/*
 * Defines reading and writing of stored app settings by string key, each setting returned as an
 * AppConfiguration record.
 */
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.Datalayer.Abstraction
{
    public  interface IAppConfigurationProvider
    {
         Task<AppConfiguration> GetValueAsync(string key);
         Task SetValue(string key, string value);
    }
}

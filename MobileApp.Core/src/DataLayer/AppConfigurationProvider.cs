/*
 * Stores app settings as key/value rows through the AppConfiguration repository, reading a row by
 * its key and writing by upsert.
 */
using System.Threading.Tasks;
using MobileApp.Core.Datalayer.Abstraction;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.Models;
using Newtonsoft.Json;

namespace MobileApp.Core.DataLayer
{
    public    class AppConfigurationProvider:IAppConfigurationProvider
    {
 

        IBaseRepository<AppConfiguration> appconfigRespository; 
        public AppConfigurationProvider( IBaseRepository<AppConfiguration> appconfigRespository)
        {
            this.appconfigRespository = appconfigRespository;
        }

        public Task<AppConfiguration> GetValueAsync(string key)
        {
            // The key is used as the primary key value; BaseRepository's lookup throws, rather
            // than returning null, when no row has it.
            return this.appconfigRespository.GetByIDAsync(key);
        }

        public Task SetValue(string key, string value)
        {
            // Goes through InsertOrReplace, so a row with the same primary key is overwritten
            // instead of raising a constraint error.
            return this.appconfigRespository.InsertOrUpdateAsync(new AppConfiguration() { Key = key, Value = value });
        }
    }
}

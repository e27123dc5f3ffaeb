/*
 * Adds nothing to BaseRepository; constructing it opens the shared connection and creates the
 * AppConfiguration table if needed.
 */
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Repository
{
    public   class AppConfigurationRepository:BaseRepository<AppConfiguration>,IBaseRepository<AppConfiguration>
    {
     
            public AppConfigurationRepository()
            {


            }



        
    }
}

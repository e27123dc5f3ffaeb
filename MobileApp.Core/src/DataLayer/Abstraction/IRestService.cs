/*
 * Declares generic HTTP calls whose JSON responses deserialize to T: a plain GET, a GET with query
 * parameters, and a POST.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MobileApp.Core.DataLayer.Abstraction
{
    public interface IRestService
    {
        Task<T> GetAsync<T>(string url);
        Task<T> GetAsyncWithParameter<T>(string url, Dictionary<string, string> parameters);
        Task<T> PostAsync<T>(string url, object requestData);
    }
}

/*
 * Declares the async data-access contract that every entity repository shares: lookup by primary
 * key, listing all rows, raw SQL queries and statements with positional parameters, a single
 * upsert and delete, and two bulk writes, one returning a row count and one replacing existing
 * rows.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MobileApp.Core.DataLayer.Abstraction
{
    public interface IBaseRepository<TEntity> where TEntity : class
    {
        
        Task<TEntity> GetByIDAsync(object id);
        Task<List<TEntity>> GetAllAsync();
        Task<List<TEntity>> QueryWithSqlAsync(string query, params object[] parameters);
        Task<int> ExecuteStatement(string query, params object[] parameters);
        Task InsertOrUpdateAsync(TEntity entityToUpdate);
        Task DeleteAsync(TEntity entityToUpdate);
        Task<int> InsertAll(IEnumerable<TEntity> entityToUpdate);
        Task InsertOrReplaceAllAsync(IEnumerable<TEntity> entityToUpdate);

    }
}

/*
 * Implements the generic repository over sqlite-net. Each instance takes the one shared async
 * connection from SqliteConnection and makes sure its entity's table exists before use. Each
 * method forwards to the matching connection call and returns that task, so callers await the
 * database work. Subclasses add entity-specific SQL through the protected connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.Models;
using SQLite;
namespace MobileApp.Core.DataLayer.Repository
{
    public class BaseRepository<TEntity> : IBaseRepository<TEntity> where TEntity : class, new()
    {
        protected SQLiteAsyncConnection connection;

        public BaseRepository()
        {
            connection = SqliteConnection.GetConnection();
            // Blocks until the table is created or its columns updated, so a query issued right
            // after construction finds the table.
            connection.CreateTableAsync<TEntity>().Wait();
        }

        public Task DeleteAsync(TEntity entityToDelete)
        {
            return connection.DeleteAsync(entityToDelete);
        }


        public Task<TEntity> GetByIDAsync(object id)
        {
            // Throws, rather than returning null, when no row has this primary key.
            return connection.GetAsync<TEntity>(id);
        }

        public Task<int> InsertAll(IEnumerable<TEntity> entityToInsert)
        {
            return connection.InsertAllAsync(entityToInsert);
        }

        public Task<int> Insert(IEnumerable<TEntity> entityToInsert)
        {
            return connection.InsertAllAsync(entityToInsert);
        }

        public Task<List<TEntity>> QueryWithSqlAsync(string query, params object[] parameters)
        {
            return connection.QueryAsync<TEntity>(query, parameters);
        }

        public Task InsertOrUpdateAsync(TEntity entityToUpdate)
        {
            // Replaces the row with the same primary key, or inserts one when none exists.
            return connection.InsertOrReplaceAsync(entityToUpdate);
        }

        public Task<List<TEntity>> GetAllAsync()
        {
            return connection.Table<TEntity>().ToListAsync();
        }

        public Task<int> ExecuteStatement(string query, params object[] parameters)
        {
            return connection.ExecuteAsync(query, parameters);
        }

        public Task  InsertOrReplaceAllAsync(IEnumerable<TEntity> entityToUpdate)
        {
            // Runs all replacements in one transaction on the synchronous connection passed in; an
            // exception from any item rolls back the whole batch.
            return  this.connection.RunInTransactionAsync((connection) =>
            {
                try
                {
                    foreach (TEntity item in entityToUpdate)
                    {
                        connection.InsertOrReplace(item);
                    }
                }
                catch (Exception)
                {

                    throw;
                }
            });

        }

    }
}

/*
 * Hands out one Repository<T> per entity type from a thread-safe cache. The repositories keep no
 * state, so ClearRepositories only makes later calls build new instances.
 */
using System;
using System.Collections.Concurrent;
using IncuBird.Domain.Model;
using IncuBird.Domain.Repositories;

namespace IncuBird.Infrastructure.Repositories
{
    public static class RepositoryFactory
    {
        private static readonly ConcurrentDictionary<Type, object> Repositories = new ConcurrentDictionary<Type, object>();

        public static IRepository<T> GetRepository<T>() where T : Entity
        {
            return (IRepository<T>)Repositories.GetOrAdd(typeof(T), t => new Repository<T>());
        }

        public static void ClearRepositories()
        {
            Repositories.Clear();
        }
    }
}

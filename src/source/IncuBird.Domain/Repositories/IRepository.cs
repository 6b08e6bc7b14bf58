/*
 * Storage contract for Entity types: load all records, and add, replace or remove one record;
 * Repository matches records by Id.
 */
using System.Collections.Generic;
using IncuBird.Domain.Model;

namespace IncuBird.Domain.Repositories
{
    public interface IRepository<T> where T : Entity
    {
        List<T> GetAll();
        void Add(T item);
        void Update(T item);
        void Delete(T item);
    }
}

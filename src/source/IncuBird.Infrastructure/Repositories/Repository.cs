/*
 * Each call reads the type's whole list from XmlFile and writes changes back whole, with no
 * caching in between.
 */
using System.Collections.Generic;
using System.Linq;
using IncuBird.Domain.Model;
using IncuBird.Domain.Repositories;
using IncuBird.Infrastructure.Utility;

namespace IncuBird.Infrastructure.Repositories
{
    public class Repository<T> : IRepository<T> where T : Entity
    {
        public List<T> GetAll()
        {
            return XmlFile.Read<T>();
        }

        public void Add(T item)
        {
            var items = GetAll();
            // The new Id is the highest stored Id plus one, or 1 for an empty list, so deleting
            // the top Id lets it be reused.
            item.Id = items.Select(i => i.Id).DefaultIfEmpty().Max() + 1;
            items.Add(item);
            XmlFile.Write(items);
        }

        public void Update(T item)
        {
            var items = GetAll();
            // A missing Id makes FindIndex give -1, and the indexer then throws.
            items[items.FindIndex(i => i.Id == item.Id)] = item;
            XmlFile.Write(items);
        }

        public void Delete(T item)
        {
            var items = GetAll();
            items.RemoveAll(i => i.Id == item.Id);
            XmlFile.Write(items);
        }
    }
}

/*
 * Service over incubators and over the temperature readings and solid feedings tied to them by
 * IncubatorId. Writes pass straight to the repositories from RepositoryFactory. The two paged
 * reads load every stored record, keep one incubator's, sort by Time, then apply Skip and Take.
 */
using System.Collections.Generic;
using System.Linq;
using IncuBird.Domain.Model;
using IncuBird.Domain.Model.Temperature;
using IncuBird.Infrastructure.Repositories;

namespace IncuBird.ApplicationLayer
{
    public class IncubatorService
    {
        public List<Incubator> GetAllIncubators()
        {
            return RepositoryFactory.GetRepository<Incubator>().GetAll();
        }

        public void AddIncubator(Incubator incubator)
        {
            RepositoryFactory.GetRepository<Incubator>().Add(incubator);
        }

        public void UpdateIncubator(Incubator incubator)
        {
            RepositoryFactory.GetRepository<Incubator>().Update(incubator);
        }

        public void DeleteIncubator(Incubator incubator)
        {
            RepositoryFactory.GetRepository<Incubator>().Delete(incubator);
        }

        /// <summary>
        /// Example: readings 39, 37 and 38 taken at hours 2, 0 and 1 for incubator 1, with skip 0
        /// and size 1, give only the reading 37 from hour 0.
        /// </summary>
        public IList<TemperatureInfo> GetPagedTemperatureInfoForIncubator(int incubatorId, int skip, int size)
        {
            return RepositoryFactory.GetRepository<TemperatureInfo>().GetAll().Where(t => t.IncubatorId == incubatorId).OrderBy(t => t.Time).Skip(skip).Take(size).ToList();
        }

        public void AddTemperatureInfo(TemperatureInfo info)
        {
            RepositoryFactory.GetRepository<TemperatureInfo>().Add(info);
        }

        public void UpdateTemperatureInfo(TemperatureInfo info)
        {
            RepositoryFactory.GetRepository<TemperatureInfo>().Update(info);
        }

        public void DeleteTemperatureInfo(TemperatureInfo info)
        {
            RepositoryFactory.GetRepository<TemperatureInfo>().Delete(info);
        }

        /// <summary>
        /// Paging works as for temperatures. An incubator with feedings at hours 0 and 2, with skip
        /// 1 and size 5, gives only hour 2. A skip past the end gives an empty list.
        /// </summary>
        public IList<SolidFeeding> GetPagedSolidFeedingsForIncubator(int incubatorId, int skip, int size)
        {
            return RepositoryFactory.GetRepository<SolidFeeding>().GetAll().Where(f => f.IncubatorId == incubatorId).OrderBy(f => f.Time).Skip(skip).Take(size).ToList();
        }

        public void AddSolidFeeding(SolidFeeding feeding)
        {
            RepositoryFactory.GetRepository<SolidFeeding>().Add(feeding);
        }

        public void UpdateSolidFeeding(SolidFeeding feeding)
        {
            RepositoryFactory.GetRepository<SolidFeeding>().Update(feeding);
        }

        public void RemoveSolidFeeding(SolidFeeding feeding)
        {
            RepositoryFactory.GetRepository<SolidFeeding>().Delete(feeding);
        }
    }
}

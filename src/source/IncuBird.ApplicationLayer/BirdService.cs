/*
 * Service over the bird, species, subspecies and feeding repositories from RepositoryFactory.
 * Reads load the whole stored list and filter it in memory. Writes hand the object on to the
 * repository, which matches stored records by Id.
 */
using System.Collections.Generic;
using System.Linq;
using IncuBird.Domain.Model;
using IncuBird.Infrastructure.Repositories;

namespace IncuBird.ApplicationLayer
{
    public class BirdService
    {
        public IList<Bird> GetAllBirds()
        {
            return RepositoryFactory.GetRepository<Bird>().GetAll();
        }

        public IList<Bird> GetAllActiveBirds()
        {
            // Reuses GetAllBirds and keeps only birds with IsActive set, in stored order.
            return GetAllBirds().Where(b => b.IsActive).ToList();
        }

        public void AddBird(Bird bird)
        {
            RepositoryFactory.GetRepository<Bird>().Add(bird);
        }

        public void UpdateBird(Bird bird)
        {
            RepositoryFactory.GetRepository<Bird>().Update(bird);
        }

        public void DeleteBird(Bird bird)
        {
            RepositoryFactory.GetRepository<Bird>().Delete(bird);
        }

        public void InsertSpecies(BirdSpecies species)
        {
            RepositoryFactory.GetRepository<BirdSpecies>().Add(species);
        }

        public void UpdateSpecies(BirdSpecies species)
        {
            RepositoryFactory.GetRepository<BirdSpecies>().Update(species);
        }

        public void DeleteSpecies(BirdSpecies species)
        {
            RepositoryFactory.GetRepository<BirdSpecies>().Delete(species);
        }

        public void InsertSubSpecies(BirdSubSpecies species)
        {
            RepositoryFactory.GetRepository<BirdSubSpecies>().Add(species);
        }

        public void UpdateSubSpecies(BirdSubSpecies species)
        {
            RepositoryFactory.GetRepository<BirdSubSpecies>().Update(species);
        }

        public void DeleteSubSpecies(BirdSubSpecies species)
        {
            RepositoryFactory.GetRepository<BirdSubSpecies>().Delete(species);
        }

        /// <summary>
        /// Keeps this bird's feedings, sorts them by Time, then applies Skip and Take. For example,
        /// with feedings at hours 2, 0 and 1 and hour 1 deleted, skip 1 and size 5 give only hour
        /// 2. A negative skip acts as zero, and a size of zero or less gives an empty list.
        /// </summary>
        public IList<Feeding> GetPagedFeedingsForBird(int birdId, int skip, int size)
        {
            return RepositoryFactory.GetRepository<Feeding>().GetAll().Where(f => f.BirdId == birdId).OrderBy(f => f.Time).Skip(skip).Take(size).ToList();
        }
    }
}

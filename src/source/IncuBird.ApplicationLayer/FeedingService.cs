/*
 * Add, update and delete for bird feedings. DeleteFeedingById builds a Feeding that carries only
 * the Id, which is enough because Repository.Delete matches records by Id alone.
 */
using IncuBird.Domain.Model;
using IncuBird.Infrastructure.Repositories;

namespace IncuBird.ApplicationLayer
{
    public class FeedingService
    {
        public void AddFeeding(Feeding feeding)
        {
            RepositoryFactory.GetRepository<Feeding>().Add(feeding);
        }

        public void UpdateFeeding(Feeding feeding)
        {
            RepositoryFactory.GetRepository<Feeding>().Update(feeding);
        }

        public void DeleteFeeding(Feeding feeding)
        {
            RepositoryFactory.GetRepository<Feeding>().Delete(feeding);
        }

        public void DeleteFeedingById(int id)
        {
            DeleteFeeding(new Feeding { Id = id });
        }
    }
}

using System.Collections.Generic;
using IncuBird.Domain.Model;
using IncuBird.Infrastructure.Repositories;

namespace IncuBird.ApplicationLayer
{
    /// <summary>
    /// Read-only view over the same BirdSpecies and BirdSubSpecies files that BirdService writes.
    /// </summary>
    public class SpeciesApplicationService
    {
        public IList<BirdSpecies> GetAllSpecies()
        {
            return RepositoryFactory.GetRepository<BirdSpecies>().GetAll();
        }

        public IList<BirdSubSpecies> GetAllSubSpecies()
        {
            return RepositoryFactory.GetRepository<BirdSubSpecies>().GetAll();
        }
    }
}

using System.Collections.Generic;
using IncuBird.Domain.Model;
using IncuBird.Infrastructure.Repositories;

namespace IncuBird.ApplicationLayer
{
    public class SpeciesApplicationService
    {
        public IList<BirdSpecies> GetAllSepcies()
        {
            return RepositoryFactory.GetRepository<BirdSpecies>().GetAll();
        }

        public IList<BirdSubSpecies> GetAllSubSepcies()
        {
            return RepositoryFactory.GetRepository<BirdSubSpecies>().GetAll();
        }
    }
}

/*
 * Passes alert reads and writes to the shared Alert repository. Listing keeps only alerts with
 * IsOpen set. Update and delete act on the stored alert with the same Id.
 */
using System.Collections.Generic;
using System.Linq;
using IncuBird.Domain.Model;
using IncuBird.Infrastructure.Repositories;

namespace IncuBird.ApplicationLayer
{
    public class AlertService
    {
        public List<Alert> GetAllOpenAlerts()
        {
            return RepositoryFactory.GetRepository<Alert>().GetAll().Where(a => a.IsOpen).ToList();
        }

        public void UpdateAlert(Alert alert)
        {
            RepositoryFactory.GetRepository<Alert>().Update(alert);
        }

        public void DeleteAlert(Alert alert)
        {
            RepositoryFactory.GetRepository<Alert>().Delete(alert);
        }
    }
}

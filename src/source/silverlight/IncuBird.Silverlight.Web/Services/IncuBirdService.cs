/*
 * Implements IIncuBirdService with a smaller set of the bird, feeding, temperature, incubator,
 * user, role and alert operations that DataStoreService offers, but without RIA attributes or
 * principal handling. Each method creates a new application service or calls the static
 * UserService and forwards its argument, keeping no state between calls.
 */
using System.Collections.Generic;
using IncuBird.ApplicationLayer;

using IncuBird.Domain.Model;
using IncuBird.Domain.Model.Temperature;
using IncuBird.Infrastructure;
using IncuBird.Infrastructure.Utility;

namespace IncuBird.Silverlight.Web
{
    public class IncuBirdService : IIncuBirdService
    {
        /// <summary>
        /// Although it is named GetAllBirds, it calls GetAllActiveBirds, so callers of this
        /// interface get only active birds, unlike DataStoreService.GetAllBirds.
        /// </summary>
        public IList<Bird> GetAllBirds()
        {
            var birdSvc = new BirdService();
            return birdSvc.GetAllActiveBirds();
        }

        public IList<BirdSpecies> GetAllSpecies()
        {
            var speciesSvc = new SpeciesApplicationService();
            return speciesSvc.GetAllSpecies();
        }

        public IList<BirdSubSpecies> GetAllSubSpecies()
        {
            var speciesSvc = new SpeciesApplicationService();
            return speciesSvc.GetAllSubSpecies();
        }

        public List<Incubator> GetAllIncubators()
        {
            var incubatorSvc = new IncubatorService();
            return incubatorSvc.GetAllIncubators();
        }

        public List<Alert> GetAllAlerts()
        {
            var alertSvc = new AlertService();
            return alertSvc.GetAllOpenAlerts();
        }

        public void UpdateBird(Bird bird)
        {
            var birdSvc = new BirdService();
            birdSvc.UpdateBird(bird);
        }

        public void AddBird(Bird bird)
        {
             var birdSvc = new BirdService();
            birdSvc.AddBird(bird);
        }

        public void DeleteBird(Bird bird)
        {
            var birdSvc = new BirdService();
            birdSvc.DeleteBird(bird);
        }

        public void AddFeeding(Feeding f)
        {
            var feedingSvc = new FeedingService();
            feedingSvc.AddFeeding(f);
        }

        public void UpdateFeeding(Feeding feeding)
        {
            var feedingSvc = new FeedingService();
            feedingSvc.UpdateFeeding(feeding);
        }

        /// <summary>
        /// Unlike the other delete methods here, it returns a value: the same Feeding instance it
        /// was given, after FeedingService.DeleteFeeding has run.
        /// </summary>
        public Feeding DeleteFeeding(Feeding feeding)
        {
            var feedingSvc = new FeedingService();
            feedingSvc.DeleteFeeding(feeding);
            return feeding;
        }
        
        /// <summary>
        /// Temperature entries can be updated or deleted here, but this class has no method to add
        /// them or page through them.
        /// </summary>
        public void UpdateTemperatureInfo(TemperatureInfo info)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.UpdateTemperatureInfo(info);
        }

        public void DeleteTemperatureInfo(TemperatureInfo info)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.DeleteTemperatureInfo(info);
        }
        
        public void AddIncubator(Incubator incu)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.AddIncubator(incu);
        }

        public void UpdateIncubator(Incubator incu)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.UpdateIncubator(incu);
        }

        public void DeleteIncubator(Incubator incu)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.DeleteIncubator(incu);
        }

        /// <summary>
        /// User operations go through the same static UserService calls that DataStoreService uses.
        /// </summary>
        public void AddUser(SystemUser user)
        {
            UserService.AddUser(user);
        }

        public void UpdateUser(SystemUser user)
        {
            UserService.UpdateUser(user);
        }

        public void DeleteUser(SystemUser user)
        {
            UserService.DeleteUser(user);
        }

        public List<SystemUser> GetAllUsers()
        {
            return UserService.GetAllUsers();
        }

        /// <summary>
        /// Ends the named user's session through UserService.LogOutCurrentUser.
        /// </summary>
        public void LogOutUser(string userName)
        {
            UserService.LogOutCurrentUser(userName);
        }

        public List<Role> GetAllRoles()
        {
            return UserService.GetAllRoles();
        }

        /// <summary>
        /// Only alert updates are offered here; alerts cannot be deleted through this class.
        /// </summary>
        public void UpdateAlert(Alert noti)
        {
            var alertSvc = new AlertService();
            alertSvc.UpdateAlert(noti);          
        }

        /// <summary>
        /// Client errors logged here go to the log4net logger named DataStoreService, with the same
        /// prefix, so they appear alongside that service's entries.
        /// </summary>
        public void LogError(string error)
        {
            var baseLogger = log4net.LogManager.GetLogger("DataStoreService");
            baseLogger.Error("Client side error: " + error);
        }
    }
}

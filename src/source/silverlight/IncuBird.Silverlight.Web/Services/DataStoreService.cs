/*
 * Exposes the bird-rearing data to the Silverlight client as a WCF RIA domain service.
 * List-returning methods serve queries, methods marked Insert, Update and Delete apply client
 * change sets, and a few plain methods handle logout, error logging and email. None of the
 * operations keeps state of its own: each builds a fresh application service such as BirdService,
 * IncubatorService or ChecklistService, or calls the static UserService, and passes its arguments
 * straight through. Initialize copies the caller's principal onto the thread before operations
 * run, and Dispose clears RepositoryFactory when the instance is finished.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.DomainServices.Hosting;          
using System.ServiceModel.DomainServices.Server;
using IncuBird.Domain.Model;
using IncuBird.ApplicationLayer;
using System.Threading;
using IncuBird.Domain.Model.Temperature;
using IncuBird.Infrastructure.Repositories;
using IncuBird.Infrastructure.Email;

namespace IncuBird.Silverlight.Web.Services
{
    /// <summary>
    /// EnableClientAccess makes RIA Services generate a client-side context for these operations,
    /// with the entity types in their signatures (Bird, Feeding, Alert and so on) available on the
    /// client.
    /// </summary>
    [EnableClientAccess()]
    public class DataStoreService : DomainService
    {
        /// <summary>
        /// Set the users principal for authentication.  We cannot get this
        /// from the thread principal since security has already switched to
        /// the DomainService service account to access resources
        /// </summary>
        /// <param name="context"></param>
        public override void Initialize(DomainServiceContext context)
        {
            // The base call must come first, because it stores the context that ServiceContext
            // returns on the next line.
            base.Initialize(context);
            Thread.CurrentPrincipal = this.ServiceContext.User;
        }


        #region Birds

        /// <summary>
        /// Returns only the birds BirdService treats as active, while GetAllBirds below returns the
        /// unfiltered list.
        /// </summary>
        public IList<Bird> GetAllActiveBirds()
        {
            var birdSvc = new BirdService();
            return birdSvc.GetAllActiveBirds();
        }

        public IList<Bird> GetAllBirds()
        {
            var birdSvc = new BirdService();
            return birdSvc.GetAllBirds();
        }

        /// <summary>
        /// Species lists are read through SpeciesApplicationService, while species edits further
        /// down go through BirdService.
        /// </summary>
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

        /// <summary>
        /// Despite the general name, this returns only what AlertService.GetAllOpenAlerts yields,
        /// that is, the open alerts.
        /// </summary>
        public List<Alert> GetAllAlerts()
        {
            var alertSvc = new AlertService();
            return alertSvc.GetAllOpenAlerts();
        }


        #region Species

        /// <summary>
        /// Change-set operations like this run on the server when the client submits pending edits;
        /// each entity is handed to BirdService unchanged, with no validation here.
        /// </summary>
        [Update]
        public void EditSpecies(BirdSpecies species)
        {
            var birdSvc = new BirdService();
            birdSvc.UpdateSpecies(species);
        }

        [Insert]
        public void InsertSpecies(BirdSpecies species)
        {
            var birdSvc = new BirdService();
            birdSvc.InsertSpecies(species);
        }

        [Delete]
        public void DeleteSpecies(BirdSpecies species)
        {
            var birdSvc = new BirdService();
            birdSvc.DeleteSpecies(species);
        }

        [Update]
        public void EditSubSpecies(BirdSubSpecies species)
        {
            var birdSvc = new BirdService();
            birdSvc.UpdateSubSpecies(species);
        }

        [Insert]
        public void InsertSubSpecies(BirdSubSpecies species)
        {
            var birdSvc = new BirdService();
            birdSvc.InsertSubSpecies(species);
        }

        [Delete]
        public void DeleteSubSpecies(BirdSubSpecies species)
        {
            var birdSvc = new BirdService();
            birdSvc.DeleteSubSpecies(species);
        }

        #endregion Species

        [Update]
        public void UpdateBird(Bird bird)
        {
            var birdSvc = new BirdService();
            birdSvc.UpdateBird(bird);
        }

        [Insert]
        public void AddBird(Bird bird)
        {
             var birdSvc = new BirdService();
            birdSvc.AddBird(bird);
        }

        [Delete]
        public void DeleteBird(Bird bird)
        {
            var birdSvc = new BirdService();
            birdSvc.DeleteBird(bird);
        }

        /// <summary>
        /// Feeding changes go to FeedingService, but the paged feeding query further down reads
        /// feedings through BirdService.
        /// </summary>
        [Insert]
        public void AddFeeding(Feeding f)
        {
            var feedingSvc = new FeedingService();
            feedingSvc.AddFeeding(f);
        }

        [Update]
        public void UpdateFeeding(Feeding feeding)
        {
            var feedingSvc = new FeedingService();
            feedingSvc.UpdateFeeding(feeding);
        }

        [Delete]
        public void DeleteFeeding(Feeding feeding)
        {
            var feedingSvc = new FeedingService();
            feedingSvc.DeleteFeeding(feeding);
        }

        /// <summary>
        /// This Invoke operation lets the client delete a feeding by its id alone, without loading
        /// the Feeding entity into a change set.
        /// </summary>
        [Invoke]
        public void DeleteFeedingById(int id)
        {
            var feedingSvc = new FeedingService();
            feedingSvc.DeleteFeedingById(id);
        }

        #endregion

        #region Temperatures

        /// <summary>
        /// incubatorId, skip and size are passed through unchanged, and IncubatorService decides
        /// how pages are counted.
        /// </summary>
        public IList<TemperatureInfo> GetPagedTemperatureInfoForIncubator(int incubatorId, int skip, int size)
        {
            var incubatorSvc = new IncubatorService();
            return incubatorSvc.GetPagedTemperatureInfoForIncubator(incubatorId, skip, size);
        }

        public IList<Feeding> GetPagedFeedingsForBird(int birdId, int skip, int size)
        {
            var birdSvc = new BirdService();
            return birdSvc.GetPagedFeedingsForBird(birdId, skip, size);
        }


        [Insert]
        public void AddTemperatureInfo(TemperatureInfo info)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.AddTemperatureInfo(info);
        }

        [Update]
        public void UpdateTemperatureInfo(TemperatureInfo info)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.UpdateTemperatureInfo(info);
        }

        [Delete]
        public void DeleteTemperatureInfo(TemperatureInfo info)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.DeleteTemperatureInfo(info);
        }

        #endregion


        /// <summary>
        /// Incubator changes use a new IncubatorService on each call, the same class that serves
        /// temperature and solid-feeding data.
        /// </summary>
        [Insert]
        public void AddIncubator(Incubator incu)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.AddIncubator(incu);
        }

        [Update]
        public void UpdateIncubator(Incubator incu)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.UpdateIncubator(incu);
        }

        [Delete]
        public void DeleteIncubator(Incubator incu)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.DeleteIncubator(incu);
        }

        #region Users and Roles

        /// <summary>
        /// UserService is used through static calls, so unlike the other groups no service object
        /// is created per operation.
        /// </summary>
        [Insert]
        public void AddUser(SystemUser user)
        {
            UserService.AddUser(user);
        }

        [Update]
        public void UpdateUser(SystemUser user)
        {
            UserService.UpdateUser(user);
        }

        [Delete]
        public void DeleteUser(SystemUser user)
        {
            UserService.DeleteUser(user);
        }

        public List<SystemUser> GetAllUsers()
        {
            return UserService.GetAllUsers();
        }

        public List<UserAttendanceDay> GetAllAttendanceDays()
        {
            return UserService.GetAllAttendanceDays();
        }

        /// <summary>
        /// Attendance days can be edited, but this service offers no insert or delete for them.
        /// </summary>
        [Update]
        public void EditUserAttendanceDay(UserAttendanceDay day)
        {
            UserService.UpdateAttendanceDay(day);
        }

        /// <summary>
        /// Passes the user name to UserService.LogOutCurrentUser, the counterpart of the
        /// LogInCurrentUser call that the authentication service makes at sign-in.
        /// </summary>
        public void LogOutUser(string userName)
        {
            UserService.LogOutCurrentUser(userName);
        }

        public List<Role> GetAllRoles()
        {
            return UserService.GetAllRoles();
        }

        [Update]
        public void UpdateRole(Role r)
        {
            UserService.UpdateRole(r);
        }

        [Insert]
        public void InsertRole(Role r)
        {
            UserService.AddRole(r);
        }

        [Delete]
        public void DeleteRole(Role r)
        {
            UserService.DeleteRole(r);
        }

        /// <summary>
        /// Alerts can be updated and deleted here, but there is no insert, and the alert query
        /// above returns only open alerts.
        /// </summary>
        [Update]
        public void UpdateAlert(Alert noti)
        {
            var alertSvc = new AlertService();
            alertSvc.UpdateAlert(noti);
        }

        [Delete]
        public void DeleteAlert(Alert noti)
        {
            var alertSvc = new AlertService();
            alertSvc.DeleteAlert(noti);
        }

        #endregion

        #region Checklists

        public List<UserChecklistItemTemplate> GetAllChecklistItemTemplates()
        {
            var checklistSvc = new ChecklistService();
            return checklistSvc.GetAllTemplates();
        }

        [Insert]
        public void AddChecklistItemTemplate(UserChecklistItemTemplate template)
        {
            var checklistSvc = new ChecklistService();
            checklistSvc.AddItemTemplate(template);
        }

        [Update]
        public void UpdateChecklistItemTemplate(UserChecklistItemTemplate template)
        {
            var checklistSvc = new ChecklistService();
            checklistSvc.UpdateItemTemplate(template);
        }

        [Delete]
        public void DeleteChecklistItemTemplate(UserChecklistItemTemplate template)
        {
            var checklistSvc = new ChecklistService();
            checklistSvc.DeleteItemTemplate(template);
        }

        [Insert]
        public void AddUserChecklist(UserChecklist checklist)
        {
            var checklistSvc = new ChecklistService();
            checklistSvc.AddUserChecklist(checklist);
        }

        /// <summary>
        /// This overload of AddUserChecklist takes a user name and returns that user's checklists
        /// from ChecklistService.GetChecklistsForUser; it writes nothing.
        /// </summary>
        public List<UserChecklist> AddUserChecklist(string user)
        {
            var checklistSvc = new ChecklistService();
            return checklistSvc.GetChecklistsForUser(user);
        }

        [Insert]
        public void AddUserChecklistItem(UserChecklistItem item)
        {
            var checklistSvc = new ChecklistService();
            checklistSvc.AddUserChecklistItem(item);
        }

        #endregion

        #region Solid Feedings
        
        /// <summary>
        /// Uses the same paging pattern as the temperature query, with the page size named take;
        /// the arguments go straight to GetPagedSolidFeedingsForIncubator.
        /// </summary>
        public IList<SolidFeeding> GetSolidFeedingsForIncubator(int incubatorId, int skip, int take)
        {
            var incubatorSvc = new IncubatorService();
            return incubatorSvc.GetPagedSolidFeedingsForIncubator(incubatorId, skip, take);
        }

        [Insert]
        public void AddSolidFeeding(SolidFeeding feeding)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.AddSolidFeeding(feeding);
        }

        [Update]
        public void UpdateSolidFeeding(SolidFeeding feeding)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.UpdateSolidFeeding(feeding);
        }

        /// <summary>
        /// The delete is carried out by IncubatorService.RemoveSolidFeeding.
        /// </summary>
        [Delete]
        public void DeleteSolidFeeding(SolidFeeding feeding)
        {
            var incubatorSvc = new IncubatorService();
            incubatorSvc.RemoveSolidFeeding(feeding);
        }

        #endregion

        /// <summary>
        /// Lets the client record its own errors in the server log: the text is written at Error
        /// level to the log4net logger named DataStoreService, with a prefix marking it as client
        /// side.
        /// </summary>
        public void LogError(string error)
        {
            var baseLogger = log4net.LogManager.GetLogger("DataStoreService");
            baseLogger.Error("Client side error: " + error);
        }


        #region Email


        /// <summary>
        /// Reorders the arguments for EmailHelper.SendEmail, which takes subject and body first,
        /// and wraps the single recipient in a one-element array; the helper's result is returned
        /// to the client as is.
        /// </summary>
        public SendEmailResult SendEmail(string from, string toAddress, string subject, string body)
        {
            return EmailHelper.SendEmail(subject, body, from, new string[] { toAddress });
        }

        #endregion


        /// <summary>
        /// The base dispose runs first and RepositoryFactory is cleared after it, so whatever the
        /// factory holds lasts no longer than this service instance; the authentication service
        /// also clears it before loading a profile.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            RepositoryFactory.ClearRepositories();
        }

    }
}

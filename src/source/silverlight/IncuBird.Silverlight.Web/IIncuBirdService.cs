/*
 * Declares the WCF operations a Silverlight client can call for incubation data: bulk reads of
 * birds, species, subspecies, incubators, alerts, users and roles, plus add, update and delete
 * calls for birds, feedings, incubators and users. Parameters and results are domain model
 * objects, so those types must be serializable by WCF.
 */
using IncuBird.Domain.Model;
using IncuBird.Domain.Model.Temperature;
using System.Collections.Generic;
using System.ServiceModel;
namespace IncuBird.Silverlight.Web
{
    /// <summary>
    /// WCF exposes only methods marked OperationContract, so a new member added here without that
    /// attribute is invisible to clients.
    /// </summary>
    [ServiceContract]
    
    public interface IIncuBirdService
    {
        [OperationContract]
        IList<Bird> GetAllBirds();
        [OperationContract]
        IList<BirdSpecies> GetAllSpecies();
        [OperationContract]
        IList<BirdSubSpecies> GetAllSubSpecies();
        [OperationContract]
        List<Incubator> GetAllIncubators();
        [OperationContract]
        List<Alert> GetAllAlerts();
        [OperationContract]
        void UpdateBird(Bird bird);
        [OperationContract]
        void AddBird(Bird bird);
        [OperationContract]
        void DeleteBird(Bird bird);
        [OperationContract]
        void AddFeeding(Feeding f);
        [OperationContract]
        void UpdateFeeding(Feeding feeding);
        /// <summary>
        /// Unlike the other delete operations, this one returns a Feeding to the caller.
        /// </summary>
        [OperationContract]
        Feeding DeleteFeeding(Feeding feeding);

        [OperationContract]
        void UpdateTemperatureInfo(TemperatureInfo info);
        [OperationContract]
        void DeleteTemperatureInfo(TemperatureInfo info);
        [OperationContract]
        void AddIncubator(Incubator incu);

        [OperationContract]
        void UpdateIncubator(Incubator incu);
        [OperationContract]
        void DeleteIncubator(Incubator incu);
        [OperationContract]
        void AddUser(SystemUser user);
        [OperationContract]
        void UpdateUser(SystemUser user);
        [OperationContract]
        void DeleteUser(SystemUser user);
        [OperationContract]
        List<SystemUser> GetAllUsers();

        /// <summary>
        /// The user is identified by name string alone, not by a SystemUser object.
        /// </summary>
        [OperationContract]
        void LogOutUser(string userName);
        [OperationContract]
        List<Role> GetAllRoles();
        [OperationContract]
        void UpdateAlert(Alert noti);

        /// <summary>
        /// Error detail travels as a plain string rather than an exception object.
        /// </summary>
        [OperationContract]
        void LogError(string error);
    }
}

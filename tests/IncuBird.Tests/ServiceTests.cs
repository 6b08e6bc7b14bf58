/*
 * xUnit tests that drive the web services end to end against real XML files. The constructor
 * points DataDirectory at a new temporary folder, and xUnit builds a new instance per test, so
 * each test starts with empty files. Store runs each operation on a fresh DataStoreService, so
 * data passes between steps only through the files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Security.Principal;
using System.ServiceModel.DomainServices.Server;
using System.Threading.Tasks;
using IncuBird.Domain.Model;
using IncuBird.Domain.Model.Temperature;
using IncuBird.Infrastructure.Repositories;
using IncuBird.Silverlight.Web;
using IncuBird.Silverlight.Web.Services;
using log4net;
using log4net.Appender;
using log4net.Config;
using Xunit;

namespace IncuBird.Tests
{
    public class ServiceTests
    {
        public ServiceTests()
        {
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        }

        [Fact]
        public void Birds_WrittenByOneInstance_AreReadByTheNext()
        {
            // Ids come out 1, 2 and 3. Owl (Id 3) is then made active and Robin (Id 1) deleted,
            // leaving Wren and Owl, with only Owl active.
            Store(s => s.AddBird(new Bird { Name = "Robin", IsActive = true }));
            Store(s => s.AddBird(new Bird { Name = "Wren" }));
            Store(s => s.AddBird(new Bird { Name = "Owl" }));
            Store(s => s.UpdateBird(new Bird { Id = 3, Name = "Owl", IsActive = true }));
            Store(s => s.DeleteBird(new Bird { Id = 1 }));

            Assert.Equal(new[] { "Wren", "Owl" }, Store(s => s.GetAllBirds()).Select(b => b.Name));
            Assert.Equal("Owl", Assert.Single(Store(s => s.GetAllActiveBirds())).Name);
            // The test expects an IncuBirdService created without Initialize to list only Owl from
            // the same files.
            Assert.Equal("Owl", Assert.Single(new IncuBirdService().GetAllBirds()).Name);
        }

        [Fact]
        public void SpeciesAndSubSpecies()
        {
            Store(s => s.InsertSpecies(new BirdSpecies { Name = "Falcon" }));
            Store(s => s.InsertSpecies(new BirdSpecies { Name = "Hawk" }));
            Store(s => s.InsertSubSpecies(new BirdSubSpecies { Name = "Peregrine" }));
            Store(s => s.InsertSubSpecies(new BirdSubSpecies { Name = "Merlin" }));

            Assert.Equal(new[] { "Falcon", "Hawk" }, Store(s => s.GetAllSpecies()).Select(b => b.Name));
            Assert.Equal(new[] { "Peregrine", "Merlin" }, Store(s => s.GetAllSubSpecies()).Select(b => b.Name));
        }

        [Fact]
        public void Feedings_ArePagedPerBirdInTimeOrder()
        {
            var t = new DateTime(2026, 5, 1);
            // Bird 1 gets feedings at hours 2, 0 and 1 with Ids 1 to 3, and bird 2 gets one with
            // Id 4. Deleting Id 3 removes hour 1, so skipping the first of hours 0 and 2 leaves
            // hour 2.
            foreach (var hour in new[] { 2, 0, 1 })
                Store(s => s.AddFeeding(new Feeding { BirdId = 1, Time = t.AddHours(hour) }));
            Store(s => s.AddFeeding(new Feeding { BirdId = 2, Time = t }));
            Store(s => s.DeleteFeedingById(3));

            Assert.Equal(new[] { t.AddHours(2) }, Store(s => s.GetPagedFeedingsForBird(1, 1, 5)).Select(f => f.Time));
        }

        [Fact]
        public void Incubators_TheirTemperaturesAndSolidFeedingsArePagedInTimeOrder()
        {
            Store(s => s.AddIncubator(new Incubator { Name = "A" }));
            Store(s => s.AddIncubator(new Incubator { Name = "B" }));
            var t = new DateTime(2026, 5, 1);
            foreach (var hour in new[] { 2, 0, 1 })
            {
                // Readings 39, 37 and 38 go to incubator 1. Through 2 - hour % 2, solid feedings
                // at hours 2 and 0 go to incubator 2 and hour 1 goes to incubator 1.
                Store(s => s.AddTemperatureInfo(new TemperatureInfo { IncubatorId = 1, Time = t.AddHours(hour), Temperature = 37 + hour }));
                Store(s => s.AddSolidFeeding(new SolidFeeding { IncubatorId = 2 - hour % 2, Time = t.AddHours(hour) }));
            }

            Assert.Equal(new[] { "A", "B" }, Store(s => s.GetAllIncubators()).Select(i => i.Name));
            Assert.Equal(new[] { 37.0 }, Store(s => s.GetPagedTemperatureInfoForIncubator(1, 0, 1)).Select(i => i.Temperature));
            Assert.Equal(new[] { t.AddHours(2) }, Store(s => s.GetSolidFeedingsForIncubator(2, 1, 5)).Select(f => f.Time));
        }

        [Fact]
        public void Alerts_OnlyOpenOnesAreListed()
        {
            for (var i = 0; i < 3; i++)
                RepositoryFactory.GetRepository<Alert>().Add(new Alert { Message = "Too cold", IsOpen = true });
            Store(s => s.UpdateAlert(new Alert { Id = 1, Message = "Warm again" }));
            Store(s => s.DeleteAlert(new Alert { Id = 2 }));

            // Updating Id 1 with IsOpen left false closes it, and Id 2 is deleted, so the test
            // expects only Id 3 to be listed.
            Assert.Equal(3, Assert.Single(Store(s => s.GetAllAlerts())).Id);
        }

        [Fact]
        public void UsersAndRoles()
        {
            foreach (var code in new[] { "Admin", "Guest", "Vet" })
                Store(s => s.InsertRole(new Role { RoleCode = code }));
            Store(s => s.UpdateRole(new Role { Id = 2, RoleCode = "Keeper" }));
            Store(s => s.DeleteRole(new Role { Id = 3 }));
            Store(s => s.AddUser(new SystemUser { UserName = "ann", Roles = s.GetAllRoles() }));

            Assert.Equal(new[] { "Admin", "Keeper" }, Assert.Single(Store(s => s.GetAllUsers())).Roles.Select(r => r.RoleCode));
        }

        [Fact]
        public void Login_ChecksThePassword_AndKeepsTheAttendanceDay()
        {
            var roles = new List<Role> { new Role { RoleCode = "Admin" }, new Role { RoleCode = "Keeper" } };
            Store(s => s.AddUser(new SystemUser { UserName = "bob", Password = "other" }));
            Store(s => s.AddUser(new SystemUser { UserName = "ann", Password = "secret", Roles = roles }));
            // Ann is at index 1. She is saved back with the hash already stored, and the test
            // expects the password still not to be the plain text.
            Store(s => s.UpdateUser(s.GetAllUsers()[1]));
            Assert.NotEqual("secret", Store(s => s.GetAllUsers())[1].Password);

            Assert.True(Use((AuthenticationService a) => a.ValidateUserCredentials("ann", "secret")).Success);
            Assert.Contains("wrong", Use((AuthenticationService a) => a.ValidateUserCredentials("ann", "other")).Message);
            Assert.Null(Use((AuthenticationService a) => a.Login("ann", "other", false, null)));
            var user = Use((AuthenticationService a) => a.Login("ann", "secret", false, null));
            // A second login on the same day is expected not to add another attendance day.
            Use((AuthenticationService a) => a.Login("ann", "secret", false, null));
            Store(s => s.LogOutUser("ann"));

            Assert.Equal("ann", user.Name);
            Assert.Equal(new[] { "Admin", "Keeper" }, user.Roles);
            var day = Assert.Single(Store(s => s.GetAllAttendanceDays()));
            Assert.Equal("ann", day.UserName);
            Assert.Equal(DateTime.Today, day.LogInTime.Date);
            // A null LogOutTime would make this comparison false, so the check also proves logout
            // set it.
            Assert.True(day.LogOutTime >= day.LogInTime);
            // Clearing LogOutTime and saving checks that a null value survives the round trip
            // through the XML file.
            day.LogOutTime = null;
            Store(s => s.EditUserAttendanceDay(day));
            Assert.Null(Assert.Single(Store(s => s.GetAllAttendanceDays())).LogOutTime);
        }

        [Fact]
        public void Checklists()
        {
            Store(s => s.AddChecklistItemTemplate(new UserChecklistItemTemplate { Description = "Weigh" }));
            Store(s => s.AddChecklistItemTemplate(new UserChecklistItemTemplate { Description = "Clean" }));
            // Checklists get Ids 1 (ann), 2 (bob) and 3 (ann), so ann's are Ids 1 and 3.
            foreach (var name in new[] { "ann", "bob", "ann" })
                Store(s => s.AddUserChecklist(new UserChecklist { UserName = name }));
            Store(s => s.AddUserChecklistItem(new UserChecklistItem { UserChecklistId = 3, Description = "Clean" }));

            Assert.Equal(new[] { "Weigh", "Clean" }, Store(s => s.GetAllChecklistItemTemplates()).Select(c => c.Description));
            Assert.Equal(new[] { 1, 3 }, Store(s => s.AddUserChecklist("ann")).Select(c => c.Id));
            Assert.Equal(3, Assert.Single(RepositoryFactory.GetRepository<UserChecklistItem>().GetAll()).UserChecklistId);
        }

        [Fact]
        public void LogError_ReachesLog4net()
        {
            var appender = new MemoryAppender();
            // Captures events from the service assembly's log4net repository in memory.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(DataStoreService).Assembly), appender);
            Store(s => s.LogError("heater failed"));

            Assert.Contains(appender.GetEvents(), e => e.RenderedMessage == "Client side error: heater failed");
        }

        [Fact]
        public async Task SendEmail_ReachesTheConfiguredServer_AndFailsWhenNoneListens()
        {
            // With nothing listening yet on the configured SMTP port, the first send is expected
            // to fail rather than throw.
            Assert.False(Store(s => s.SendEmail("keeper@incubird.org", "vet@incubird.org", "Incubator 2", "Too cold")).Success);
            // SmtpClient with no arguments reads the port from configuration. The configured host
            // must reach this loopback listener for the second send to succeed.
            var listener = new TcpListener(IPAddress.Loopback, new SmtpClient().Port);
            listener.Start();
            // AcceptTcpClient blocks until SendEmail connects, so the fake server runs on a worker
            // task.
            var received = Task.Run(() => Receive(listener.AcceptTcpClient()));
            var result = Store(s => s.SendEmail("keeper@incubird.org", "vet@incubird.org", "Incubator 2", "Too cold"));

            Assert.True(result.Success, result.Message);
            var text = await received;
            listener.Stop();
            Assert.Contains("RCPT TO:<vet@incubird.org>\nDATA\n", text);
            Assert.Contains("Subject: Incubator 2\n", text);
            Assert.Contains("\nToo cold\n.", text);
        }

        /// <summary>
        /// Minimal one-session SMTP server. It greets with 220, answers DATA with 354 and other
        /// commands with 250, and stays silent for message lines until the lone dot, which gets
        /// 250. It stops at QUIT or end of stream with 221 and records every line except QUIT.
        /// </summary>
        private static string Receive(TcpClient client)
        {
            var reader = new StreamReader(client.GetStream());
            var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
            var text = "";
            var inData = false;
            writer.WriteLine("220 localhost");
            for (var line = reader.ReadLine(); line != null && line != "QUIT"; line = reader.ReadLine())
            {
                text += line + "\n";
                if (line == "DATA")
                    writer.WriteLine("354 Go on");
                else if (!inData || line == ".")
                    writer.WriteLine("250 OK");
                // Set after replying, so DATA itself still gets 354 and the closing dot gets its
                // 250.
                inData = line == "DATA" || inData && line != ".";
            }
            writer.WriteLine("221 Bye");
            return text;
        }

        /// <summary>
        /// Builds the service with new and gives it an anonymous principal with an empty name and
        /// no roles. It then runs the operation and disposes the service before returning the
        /// result.
        /// </summary>
        private static TResult Use<TService, TResult>(Func<TService, TResult> operation) where TService : DomainService, new()
        {
            using (var service = new TService())
            {
                service.Initialize(new DomainServiceContext { User = new GenericPrincipal(new GenericIdentity(""), new string[0]) });
                return operation(service);
            }
        }

        private static TResult Store<TResult>(Func<DataStoreService, TResult> operation)
        {
            return Use(operation);
        }

        private static void Store(Action<DataStoreService> operation)
        {
            // Wraps the action as a function returning null so both overloads share Use. Void
            // lambdas such as s => s.AddBird(...) bind to this overload.
            Use<DataStoreService, object>(s => { operation(s); return null; });
        }
    }
}

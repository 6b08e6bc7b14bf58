// Stand-in for IIS and RIA's host: serves IncuBirdService, or runs one domain service operation.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.DomainServices.Server;
using System.Text;
using System.Threading;
using IncuBird.Silverlight.Web;

namespace IncuBird.Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                var url = ConfigurationManager.AppSettings["ServiceUrl"];
                var host = new ServiceHost(typeof(IncuBirdService));
                host.AddServiceEndpoint(typeof(IIncuBirdService), new BasicHttpBinding(), url);
                host.Open();
                Console.WriteLine(url);
                Thread.Sleep(Timeout.Infinite);
            }
            var type = typeof(IncuBirdService).Assembly.GetType("IncuBird.Silverlight.Web.Services." + args[0]);
            var values = args.Skip(2).ToArray();
            var method = type.GetMethods().First(m => m.Name == args[1] && m.GetParameters().Length == values.Length
                && m.GetParameters().Select((p, i) => IsPlain(p.ParameterType) != values[i].StartsWith("{")).All(fits => fits));
            var arguments = method.GetParameters().Select((p, i) => Parse(values[i], p.ParameterType)).ToArray();
            using (var service = (DomainService)Activator.CreateInstance(type))
            {
                service.Initialize(new DomainServiceContext { User = new GenericPrincipal(new GenericIdentity(""), new string[0]) });
                var result = method.Invoke(service, arguments);
                if (method.ReturnType != typeof(void))
                    Console.WriteLine(ToJson(result));
            }
        }

        private static bool IsPlain(Type type)
        {
            return type.IsPrimitive || type == typeof(string);
        }

        private static object Parse(string value, Type type)
        {
            if (IsPlain(type))
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return new DataContractJsonSerializer(type).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(value)));
        }

        private static string ToJson(object value)
        {
            if (value == null)
                return "null";
            var stream = new MemoryStream();
            new DataContractJsonSerializer(value.GetType()).WriteObject(stream, value);
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }
}

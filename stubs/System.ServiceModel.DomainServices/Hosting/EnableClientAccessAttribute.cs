// Stand-in for WCF RIA Services, which no registry serves.
namespace System.ServiceModel.DomainServices.Hosting
{
    public class EnableClientAccessAttribute : Attribute
    {
    }
}

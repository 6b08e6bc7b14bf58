// Stand-in for WCF RIA Services, which no registry serves.
namespace System.ServiceModel.DomainServices.Server
{
    public class DeleteAttribute : Attribute
    {
    }
}

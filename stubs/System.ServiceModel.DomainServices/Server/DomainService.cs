// Stand-in for WCF RIA Services, which no registry serves.
namespace System.ServiceModel.DomainServices.Server
{
    public abstract class DomainService : IDisposable
    {
        protected DomainServiceContext ServiceContext { get; private set; }

        public virtual void Initialize(DomainServiceContext context)
        {
            // Stores a null context without complaint, unlike the RIA class, which throws.
            ServiceContext = context;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

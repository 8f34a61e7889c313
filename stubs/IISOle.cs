// Stand-in for IISOle, the COM interop of IIS's ADSI types, which exists only on Windows:
// the MimeMap entry type that IIS stores on a key's MimeMap property.
namespace IISOle
{
    public interface IISMimeType
    {
        string Extension { get; set; }
        string MimeType { get; set; }
    }

    public class MimeMapClass : IISMimeType
    {
        public string Extension { get; set; }
        public string MimeType { get; set; }
    }
}

// Stand-in for the Aspose.Email library (not served here; it needs a paid licence key).
// It has no licence to grant: every SetLicense call refuses.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("The Aspose.Email stand-in has no licence to grant.");
        }

        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The Aspose.Email stand-in has no licence to grant.");
        }
    }
}

/*
 * Wraps a port name that starts with \\PTI and derives the device's model and host name from it.
 * These are exposed as the class URI and the instance URI.
 */
namespace Torlafen.Print
{
    using System;

    public record PTNetPortInfo(string PortName) : IPortInfo, IDeviceInstance
    {
        public string ClassUri
        {
            get
            {
                var modelType = GetPtNetModel();

                return modelType.ToString();
            }
        }

        public string InstanceUri
        {
            get
            {
                return this.GetHostName();
            }
        }

        public string GetHostName()
        {
            // Skips the two leading backslashes and takes eight characters, the length of
            // "PTI-XXXX". For example, \\PTI-1234\SlidePrinter yields PTI-1234. A name shorter
            // than ten characters makes Substring throw ArgumentOutOfRangeException.
            return this.PortName.Substring(2, "PTI-XXXX".Length);
        }

        public Connections.PTNet.PtNetModels GetPtNetModel()
        {
            // Slide is checked before Cassette, so a name that contains both is treated as Slide.
            // A name with neither throws, and so does ClassUri, which calls this method.
            if (this.PortName.IndexOf("SlidePrinter", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return Connections.PTNet.PtNetModels.Slide;
            }
            else if (this.PortName.IndexOf("CassettePrinter", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return Connections.PTNet.PtNetModels.Cassette;
            }

            throw new InvalidOperationException("This PTNet API is malformed.");
        }
    }
}

// Stands in for the phone's proximity sensor COM object, a device that these machines lack: the
// sensor is the text file proximity.txt in the working folder, and a reading is the number in it.
using System;
using System.IO;

namespace Proximity
{
    class OddtCom : IProximitySensorInterface
    {
        const string SensorFile = "proximity.txt";
        Boolean opened;

        public OddtCom()
        {
            if (!File.Exists(SensorFile))
            {
                throw new FileNotFoundException("no proximity sensor", SensorFile);
            }
        }

        public void Open()
        {
            opened = true;
        }

        public void Close()
        {
            opened = false;
        }

        public void Read(out UInt32 value)
        {
            if (!opened)
            {
                throw new InvalidOperationException("the proximity sensor is closed");
            }
            // Read afresh on each call; a missing file or no number throws, and the caller's value is left as it was.
            value = UInt32.Parse(File.ReadAllText(SensorFile).Trim());
        }
    }
}

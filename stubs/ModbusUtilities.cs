// Stand-in for the uploader's plug-in framework: helpers for Modbus register values.
using System.Text;

namespace MELSALIO.DataAcquisition.Udf.Plugins
{
    public static class ModbusUtilities
    {
        /// <summary>
        /// Two characters a register, the high byte first when highByteFirst is true. The text ends
        /// at the first NUL byte.
        /// </summary>
        public static string GetAscii(ushort[] registers, bool highByteFirst)
        {
            StringBuilder text = new StringBuilder();
            foreach (ushort register in registers)
            {
                byte high = (byte)(register >> 8);
                byte low = (byte)register;
                foreach (byte b in highByteFirst ? new[] { high, low } : new[] { low, high })
                {
                    if (b == 0)
                        return text.ToString();
                    text.Append((char)b);
                }
            }
            return text.ToString();
        }
    }
}

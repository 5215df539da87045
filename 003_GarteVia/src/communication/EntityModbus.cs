/*
 * Holds the addressing fields of one Modbus tag and lays them out in the entity's read or write
 * request buffer. The CRC is added later by the action that sends the request.
 */
using GarteVia.util;
using System.Windows.Forms;

namespace GarteVia.communication
{
    public class EntityModbus : EntityBase
    {
        public EntityModbus() : base() { }
        public byte station = 0x00;
        public ushort address = 0x0000;
        public byte dev_no = 0x01;
        public byte code = 0x06;
        public ushort data = 0;
        public int para_num;
        public byte device_no;
        //制作数据
        public void make()
        {
            // For read codes 3 and 4 the first four request bytes are set and the count (byte 5)
            // is 1.
            if (code == 3 || code == 4)
            {
                read_inquire[0] = dev_no;
                read_inquire[1] = code;
                ushort start_addr = address;
                // The address goes high byte first, so 0x1234 gives bytes 0x12 and 0x34. Byte 4 is
                // not set here.
                read_inquire[2] = (byte)(start_addr >> 8);
                read_inquire[3] = (byte)(start_addr & 0xFF);
                read_inquire[5] = 0X01;
            }
            //write,数据写入和复位命令
            if (code == 6)
            {
                write_inquire[0] = dev_no;
                write_inquire[1] = code;
                ushort start_addr = address;
                write_inquire[2] = (byte)(start_addr >> 8);
                write_inquire[3] = (byte)(start_addr & 0xFF);
                // For code 6 the data value follows the address, also high byte first. Any code
                // other than 3, 4 or 6 leaves both buffers unchanged.
                write_inquire[4] = (byte)(data >> 8);
                write_inquire[5] = (byte)(data & 0xFF);
            }
        }
    }
}

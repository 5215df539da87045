/*
 * Reads a block of parameter records in chunks and appends each record's value and decimal-point
 * byte to the two lists on Form1. The block size group_len_U0 is split into full chunks of C2_len
 * records plus one remainder chunk. Each chunk is sent with its own start index, count and CRC
 * while the channel lock is held. A chunk that gets no reply after ConstDef.INTERVAL_SEND_TIMES
 * tries ends the read with false, and records from earlier chunks stay in the lists.
 */
using GarteVia.communication;
using GarteVia.util;
using System.Windows.Forms;

namespace GarteVia.action
{
    //C2功能码
    public class Action_C2_M : IAction
    {
        /// <summary>
        /// 执行类型C2_M定义的动作
        /// </summary>
        /// <param name="entity0">tag实体实例</param>
        /// <returns>是否成功</returns>
        public bool doRead(EntityBase entity0)
        {
            if (!Form1.getInstance().newclient.Connected)
            {
                return false;
            }
            EntityModbus entity = (EntityModbus)entity0;
            int len = entity.para_num;
            int begin = 0;
            byte[] retBytes = null;
            bool retB = false;

            // Example: group_len_U0 = 300 and C2_len = 125 give two full chunks starting at 0 and
            // 125, then a remainder of 50 starting at 250.
            int num_125_a = Form2.getInstance().group_len_U0 / Form2.getInstance().C2_len;
            int num_125_a_1 = Form2.getInstance().group_len_U0 % Form2.getInstance().C2_len;
            for (int num_125 = 0; num_125 < num_125_a; num_125++)
            {
                len = Form2.getInstance().C2_len;
                // Byte 4 carries the start record index and byte 5 the record count, so the CRC
                // has to be recomputed after both change.
                entity.read_inquire[4] = (byte)begin;
                entity.read_inquire[5] = (byte)Form2.getInstance().C2_len;
                lock (CCommModbus.getInstance().obj)
                {
                    ushort crc16 = CCommModbus.CRC16(entity.read_inquire, 0, 6);
                    entity.read_inquire[6] = (byte)(crc16 >> 8);
                    entity.read_inquire[7] = (byte)(crc16 & 0xFF);
                    for (int i = 0; i < ConstDef.INTERVAL_SEND_TIMES; i++)
                    {
                        if (CCommModbus.getInstance().send_msg(entity.read_inquire) == false)
                        {
                            continue;
                        }
                        // Each record is three bytes, so the size asked for is 8 + 3 × len; the
                        // records start at reply byte 6.
                        retBytes = CCommModbus.getInstance().rcv_msg(8 + 3 * len, entity);
                        if (retBytes != null)
                        {
                            break;
                        }
                    }
                    if (retBytes == null)
                    {
                        return false;
                    }

                    if (retBytes != null && retBytes.Length >= 7)
                    {
                        addnum(ByteUtil.subBytes(retBytes, 6, len * 3), len * 3);
                        retB = true;
                    }
                    // begin advances by the chunk length so the next chunk continues where this
                    // one ended.
                    begin = begin + len;
                }
            }
                // The remainder is read after the full chunks.
                if (num_125_a_1 != 0)
                {
                    len = num_125_a_1;
                    entity.read_inquire[4] = (byte)begin;
                    entity.read_inquire[5] = (byte)num_125_a_1;
                    lock (CCommModbus.getInstance().obj)
                    {
                        ushort crc161 = CCommModbus.CRC16(entity.read_inquire, 0, 6);
                        entity.read_inquire[6] = (byte)(crc161 >> 8);
                        entity.read_inquire[7] = (byte)(crc161 & 0xFF);
                        for (int i1 = 0; i1 < ConstDef.INTERVAL_SEND_TIMES; i1++)
                        {
                            if (CCommModbus.getInstance().send_msg(entity.read_inquire) == false)
                            {
                                continue;
                            }
                            retBytes = CCommModbus.getInstance().rcv_msg(8 + 3 * len, entity);
                            if (retBytes != null)
                            {
                                break;
                            }
                        }
                        if (retBytes == null)
                        {
                            return false;
                        }

                        if (retBytes != null && retBytes.Length >= 7)
                        {
                            addnum(ByteUtil.subBytes(retBytes, 6, len * 3), num_125_a_1 * 3);
                            retB = true;
                        }
                    }
                }
            return retB;
        }
        public bool doWrite(EntityBase entity0)
        {
            return false;
        }

        //加入current_value和current_value_dot集合
        public void addnum(byte[] bytes, int len)
        {
            byte[] data2 = new byte[2];
            byte data3=0;
            ushort num = 0;
            for (int j = 0; j < len; j = j + 3)
            {
                data2 = ByteUtil.subBytes(bytes, j, 2);
                num = ByteUtil.toUInt16(data2);
                Form1.getInstance().current_value.Add(num);
                data3 = bytes[j + 2];
                Form1.getInstance().current_value_dot.Add(data3);
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GarteVia;
using GarteVia.action;
using GarteVia.communication;
using GarteViaDevice;
using Xunit;

namespace Tests.GarteVia
{
    // Form1 runs on its own thread with a message loop, as in the program; the device stand-in listens
    // on a loopback port.
    public class GarteViaFixture : IDisposable
    {
        public readonly Device device = new Device(0);
        public Form1 form;
        private readonly Thread ui;
        /// <summary>
        /// Volatile because Dispose writes it on the test thread while the UI thread's loop reads
        /// it.
        /// </summary>
        private volatile bool closing;

        public GarteViaFixture()
        {
            device.Start();
            // The constructor blocks until the form exists and has a handle, so form is set and
            // Invoke works before any test runs.
            ManualResetEvent ready = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                form = Form1.getInstance();
                // Reading Handle creates the window on this thread, and Invoke then marshals calls
                // to this thread.
                IntPtr handle = form.Handle;
                ready.Set();
                // A loop of its own rather than Application.Run: under Mono, ExitThread's quit message goes
                // to the thread that first opened the display, which need not be this one.
                while (!closing)
                {
                    Application.DoEvents();
                    Thread.Sleep(5);
                }
                // Timers stop on the UI thread itself, after the loop, so no tick runs once the
                // fixture is gone.
                form.timer1.Enabled = form.timerMonitor.Enabled = false;
            });
            ui.IsBackground = true;
            // WinForms controls need a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
        }

        // The loop ends with the class: Mono's X11 driver must not serve another thread's windows meanwhile.
        public void Dispose()
        {
            closing = true;
            // Join waits for the loop and the timer shutdown before the device stops, so no poll
            // reaches a stopped device.
            ui.Join();
            device.Stop();
        }
    }

    public class GarteViaTests : IClassFixture<GarteViaFixture>
    {
        private readonly Device device;
        private readonly Form1 form;

        public GarteViaTests(GarteViaFixture fixture)
        {
            device = fixture.device;
            form = fixture.form;
        }

        private void connect(int port)
        {
            // The old connection is closed before a new one replaces it.
            form.newclient.Close();
            form.newclient = new TcpClient("127.0.0.1", port);
        }

        private T ui<T>(Func<T> f)
        {
            // Invoke runs f on the UI thread and blocks until it returns.
            return (T)form.Invoke(f);
        }

        private string text(string control)
        {
            return ui(() => form.Controls.Find(control, true)[0].Text);
        }

        private bool until(Func<bool> condition)
        {
            // 500 tries 20 ms apart give about 10 s. It returns false instead of throwing so the
            // caller's assert reports the failure.
            for (int i = 0; i < 500; i++)
            {
                if (ui(condition))
                {
                    return true;
                }
                Thread.Sleep(20);
            }
            return false;
        }

        // Clicks a button (the form is not shown, so PerformClick would not) and returns the result line
        // its command writes to listView1.
        private string press(string button)
        {
            // The item count is taken before the click so the new line's index is known.
            int count = ui(() => form.listView1.Items.Count);
            MethodInfo onClick = typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            form.Invoke(new MethodInvoker(() => onClick.Invoke(form.Controls.Find(button, true)[0], new object[] { EventArgs.Empty })));
            // The command may finish after OnClick returns, so this waits for the line to appear.
            Assert.True(until(() => form.listView1.Items.Count > count));
            return ui(() => form.listView1.Items[count].Text);
        }

        [Fact]
        public void Crc16_IsModbusCrcInSendingOrder()
        {
            // 01 03 00 00 00 01 goes out with 84 0A.
            Assert.Equal(0x840A, CCommModbus.CRC16(new byte[] { 0xFF, 1, 3, 0, 0, 0, 1 }, 1, 6));
        }

        [Fact]
        public void WithoutConnection_EveryActionFails()
        {
            form.newclient.Close();
            // A TcpClient that never connects, so every read and write must report failure.
            form.newclient = new TcpClient();
            foreach (IAction action in form.actions.Values)
            {
                Assert.False(action.doRead(new EntityModbus()));
                Assert.False(action.doWrite(new EntityModbus()));
            }
            Assert.Equal("启动 失败", press("buttonStart"));
        }

        [Fact]
        public void ReplyWithBadCrc_IsRefused()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // When flip is 1, the low bit of the last byte of each echoed 6-byte chunk is toggled.
            // When it is 0, the echo is exact.
            byte flip = 0x01;
            new Thread(() =>
            {
                Socket socket = listener.AcceptSocket();
                byte[] frame = new byte[6];
                // Receive returns 0 once the client closes, which ends the echo loop.
                while (socket.Receive(frame) > 0)
                {
                    frame[5] ^= flip;
                    socket.Send(frame);
                }
            }) { IsBackground = true }.Start();
            connect(((IPEndPoint)listener.LocalEndpoint).Port);
            EntityModbus entity = new EntityModbus { read_inquire = new byte[] { 1, 0xA0, 0, 1, 0, 0 } };
            // The corrupted echo is refused, and the exact echo of the same request is accepted.
            Assert.False(new Action_A().doRead(entity));
            flip = 0;
            Assert.True(new Action_A().doRead(entity));
            listener.Stop();
        }

        [Fact]
        public void Polling_ShowsMonitoredValuesWithDecimals()
        {
            connect(device.Port);
            device.running = false;
            device.values[0x0000] = new ushort[] { 1500, 1234, 220, 42 };
            // With numericUpDownIO at 5, word 5 of the 0x0020 block is what textBoxCounter shows.
            device.values[0x0020][5] = 77;
            form.Invoke(new MethodInvoker(() =>
            {
                ((NumericUpDown)form.Controls.Find("numericUpDownIO", true)[0]).Value = 5;
                form.timerMonitor.Enabled = true;
            }));
            Assert.True(until(() => text("textBoxCounter") == "77"), text("textBoxCounter"));
            form.Invoke(new MethodInvoker(() => form.timerMonitor.Enabled = false));
            // The first two words are scaled to decimals: 1500 becomes "150.0" and 1234 becomes
            // "12.34". The next two show as plain numbers.
            Assert.Equal("150.0", text("textBox0"));
            Assert.Equal("12.34", text("textBox1"));
            Assert.Equal("220", text("textBox2"));
            Assert.Equal("42", text("textBox3"));
        }

        [Fact]
        public void Commands_StartStopAndFF_ReachTheDevice()
        {
            connect(device.Port);
            Assert.Equal("启动 OK", press("buttonStart"));
            Assert.True(device.running);
            Assert.Equal("停止 OK", press("buttonStop"));
            Assert.False(device.running);
            // smooth is reset to 0 so that the FF command's write of 1 can be seen.
            device.smooth = 0;
            Assert.Equal("FF 平滑 OK", press("buttonFF"));
            Assert.Equal(1, device.smooth);
        }

        [Fact]
        public void GroupRead_ListsEveryEntryInChunks()
        {
            connect(device.Port);
            // At 125 entries a read, 300 entries take reads of 125, 125 and 50 entries, and every
            // entry must still be listed.
            Form2.getInstance().C2_len = 125;
            Form2.getInstance().group_len_U0 = 300;
            Assert.Equal("读参数组 OK", press("buttonGroup"));
            ListBox list = (ListBox)ui(() => form.Controls.Find("listBoxGroup", true)[0]);
            Assert.Equal(300, ui(() => list.Items.Count));
            Assert.Equal("250: 250.0", ui(() => list.Items[250].ToString()));
            Assert.Equal("299: 29.90", ui(() => list.Items[299].ToString()));
            // A group shorter than one chunk is read too.
            Form2.getInstance().group_len_U0 = 100;
            Assert.Equal("读参数组 OK", press("buttonGroup"));
            Assert.Equal(100, ui(() => list.Items.Count));
        }

        [Fact]
        public void Settings_RefuseAGroupWhoseLastReadStartsPast255()
        {
            NumericUpDown group = (NumericUpDown)Form2.getInstance().Controls.Find("numericUpDownGroup", true)[0];
            NumericUpDown perRead = (NumericUpDown)Form2.getInstance().Controls.Find("numericUpDownC2", true)[0];
            group.Value = 300;
            // Lowering the per-read count to 1 also lowers the group's maximum, and the 300
            // already set is clamped to 256.
            perRead.Value = 1;
            // 256 entries at 1 a read end with a read at 255.
            Assert.Equal(256, group.Value);
            // NumericUpDown throws when a value is above its Maximum.
            Assert.Throws<ArgumentOutOfRangeException>(() => group.Value = 257);
            perRead.Value = 125;
            // 375 entries at 125 a read start their reads at 0, 125 and 250. Because 250 is not
            // past 255, the value is accepted.
            group.Value = 375;
        }

        [Fact]
        public void Erase_ReadsTheCountAndResetsIt()
        {
            connect(device.Port);
            device.erase_num = 3;
            Assert.Equal("擦除次数 OK", press("buttonEraseNum"));
            Assert.Equal("3", text("textBoxErase"));
            // erase_plc is set to 0 before the erase so the device's count is reset to 0.
            Form2.getInstance().erase_plc = 0;
            Assert.Equal("擦除 OK", press("buttonErase"));
            Assert.Equal(0, device.erase_num);
            Assert.Equal("0", text("textBoxErase"));
        }

        [Fact]
        public void Upgrades_InARow_SendEachImage_ThenTheMonitorGoesOn()
        {
            connect(device.Port);
            form.Invoke(new MethodInvoker(() => form.timerMonitor.Enabled = true));
            foreach (int size in new[] { 4321, 3600, 1000 })
            {
                byte[] image = new byte[size];
                // Seeding with the size makes each image's bytes the same on every run.
                new Random(size).NextBytes(image);
                string file = Path.GetTempFileName();
                File.WriteAllBytes(file, image);
                int count = ui(() => form.listView1.Items.Count);
                form.Invoke(new MethodInvoker(() => form.upgrade(file)));
                // The success line is searched only among the items added after this upgrade
                // began.
                Assert.True(until(() => form.listView1.Items.Cast<ListViewItem>().Skip(count).Any(i => i.Text == "升级成功")));
                File.Delete(file);
                Assert.Equal(image, device.image.ToArray());
                // A full bar, a stopped timer1 and page_id back at 0 let the next upgrade in the
                // loop start cleanly.
                Assert.True(ui(() => form.progressBar1.Value == form.progressBar1.Maximum && !form.timer1.Enabled && form.page_id == 0));
            }
            string before = text("textBox0");
            device.running = true;
            // Once the device runs, a change in textBox0 shows that the monitor timer is polling
            // again after the upgrades.
            Assert.True(until(() => form.Controls.Find("textBox0", true)[0].Text != before));
            device.running = false;
            form.Invoke(new MethodInvoker(() => form.timerMonitor.Enabled = false));
        }
    }
}

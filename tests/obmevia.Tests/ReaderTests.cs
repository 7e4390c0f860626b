/*
 * Writes small BSDL, UCF and netlist texts to temporary files and checks what TinyBsdl, TinyUcf
 * and TinyNetMentor make of them. It then feeds the same files to ViewForm and DeviceChain to
 * check which row each bit and name lands on. Parallel runs are turned off for the assembly for
 * two reasons. CableTests set process-wide environment variables, and ChainGivesEachChipItsSlice
 * expects no form to be open at its end.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obmevia.Tests
{
	public class ReaderTests
	{
		/// <summary>
		/// The entity has three cells. Cell 0 is an input on pin 3, cell 1 an output3 on pin 4, and
		/// cell 2 a control cell with no port, so its PinItem has no pin number.
		/// </summary>
		public const string Bsdl =
			"entity TINY is\n" +
			"constant PKG : PIN_MAP_STRING :=\n" +
			"\t\"TDI:1, TDO:2, IO_A:3, IO_B:4\";\n" +
			"attribute TAP_SCAN_IN of TDI : signal is true;\n" +
			"attribute BOUNDARY_LENGTH of TINY : entity is 3;\n" +
			"attribute BOUNDARY_REGISTER of TINY : entity is\n" +
			"-- num cell port function safe\n" +
			"\t\"0 (BC_1, IO_A, input, X),\" &\n" +
			"\t\"1 (BC_1, IO_B, output3, X, 2, 0, Z),\" &\n" +
			"\t\"2 (BC_1, *, control, 0)\";\n";

		/// <summary>
		/// Each call creates a new temporary file, which is left in place after the test.
		/// </summary>
		public static string Write(string text)
		{
			string f = Path.GetTempFileName();
			File.WriteAllText(f, text);
			return f;
		}

		[Fact]
		public void BsdlGivesOneItemEachCell()
		{
			// The second file has more than ten pins on a line, "is" in the entity name and a
			// comment after the length.
			foreach (string text in new[] { Bsdl, Bsdl.Replace("IO_A:3", "TCK:5, TMS:6, P7:7, P8:8, P9:9, P10:10, P11:11, IO_A:3").Replace("TINY : entity is 3;", "this_chip : entity is 3; -- cells") })
			{
				TinyBsdl tb = new TinyBsdl();
				Assert.Equal(0, tb.readFile(Write(text)));
				PinItem[] pi = tb.getPinItem();
				Assert.Equal(3, pi.Length);
				// All four fields are strings, and usertag starts as the BSDL port name IO_B until
				// a UCF or netlist replaces it.
				Assert.Equal(new[] { "1", "4", "IO_B", "output3" }, new[] { pi[1].bitno, pi[1].pinno, pi[1].usertag, pi[1].bittype });
				Assert.Null(pi[2].pinno);
			}
			// readFile gives -1 for a file without a BOUNDARY_LENGTH attribute and for a file that
			// does not exist.
			Assert.Equal(-1, new TinyBsdl().readFile(Write(Bsdl.Replace("BOUNDARY_LENGTH", "LENGTH"))));
			Assert.Equal(-1, new TinyBsdl().readFile("/nonexistent.bsd"));
		}

		[Fact]
		public void UcfMapsPinToNet()
		{
			TinyUcf tu = new TinyUcf();
			Assert.Equal(0, tu.readFile(Write("# pins\nNET \"clk\" LOC = \"P3\" ;\nNET \"clk\" IOSTANDARD = LVCMOS33 ;\nNET \"rst\" LOC = \"P4\";\n")));
			// UCF locations carry a P prefix, but the key is the bare number that BSDL pins use.
			// The IOSTANDARD line adds no entry, so the count stays at 2.
			Assert.Equal("clk", tu.getPinmap()["3"]);
			Assert.Equal("rst", tu.getPinmap()["4"]);
			Assert.Equal(2, tu.getPinmap().Count);
			Assert.Equal(-1, new TinyUcf().readFile(Write("# no nets\n")));
		}

		[Fact]
		public void NetlistMapsPinsOfTheNamedChip()
		{
			TinyNetMentor tn = new TinyNetMentor();
			// Only pins of U1 are taken. U10-4 shares the prefix and U2-4 shares the pin number,
			// but neither names U1, so the map holds just pin 3.
			Assert.Equal(0, tn.readFile(Write("NET 'clk' U1-3 R1-1 U10-4\nNET 'rst' U2-4\n"), "U1"));
			Assert.Equal("clk", tn.getPinmap()["3"]);
			Assert.Single(tn.getPinmap());
			// A netlist with no pin of the named chip gives -1.
			Assert.Equal(-1, new TinyNetMentor().readFile(Write("NET 'rst' U2-4\n"), "U1"));
		}
	}

	public class ViewFormTests
	{
		/// <summary>
		/// The pin list is found by type because the form's fields are private.
		/// </summary>
		private static ListView Rows(ViewForm vf)
		{
			foreach (Control c in vf.Controls)
				if (c is ListView) return (ListView)c;
			return null;
		}

		[Fact]
		public void SendSignalPutsCellValueOnItsRow()
		{
			ViewForm vf = new ViewForm("TINY");
			vf.readBsdl(ReaderTests.Write(ReaderTests.Bsdl));
			// The rows are in cell order 0, 1, 2, so the last character of 001 lands on the first
			// row.
			vf.SendSignal("001");
			ListView lv = Rows(vf);
			Assert.Equal(3, lv.Items.Count);
			Assert.Equal(new[] { "1", "0", "0" }, new[] { lv.Items[0].SubItems[4].Text, lv.Items[1].SubItems[4].Text, lv.Items[2].SubItems[4].Text });
			vf.Dispose();
		}

		[Fact]
		public void UcfAndNetlistNameTheRows()
		{
			ViewForm vf = new ViewForm("TINY");
			vf.readBsdl(ReaderTests.Write(ReaderTests.Bsdl));
			vf.readUcf(ReaderTests.Write("NET \"clk\" LOC = \"P3\" ;\n"));
			Assert.Equal("clk", Rows(vf).Items[0].SubItems[2].Text);
			vf.readNetlist(ReaderTests.Write("NET 'led' U1-4\n"), "U1");
			Assert.Equal("led", Rows(vf).Items[1].SubItems[2].Text);
			// The netlist names pin 4 and leaves the name the UCF gave pin 3.
			Assert.Equal("clk", Rows(vf).Items[0].SubItems[2].Text);
			vf.Dispose();
		}

		[Fact]
		public void ChainGivesEachChipItsSlice()
		{
			EP1C6Q240 a = new EP1C6Q240();
			xc2s30_tq144 b = new xc2s30_tq144();
			DeviceChain chain = new DeviceChain(a, new DeviceChain(b, null));
			// The chain's register is the two chips' registers end to end, 582 cells and 446
			// cells.
			Assert.Equal(582 + 446, chain.BOUNDARY_LENGTH);
			Assert.Equal(15, chain.INSTRUCTION_LENGTH);
			// a's 10-bit capture comes first and b's 5 bits follow, with X marking the bits either
			// value fits.
			Assert.Equal("0101010101XXX01", chain.INSTRUCTION_CAPTURE);
			Assert.Equal("000000010100001", chain.GetInstruction("SAMPLE"));
			// showViewForm opens a view for each chip, and each view is found below by the chip's
			// name in its window title.
			chain.showViewForm();
			ViewForm va = null, vb = null;
			foreach (Form f in Application.OpenForms)
			{
				if (f.Text == a.LSINAME) va = (ViewForm)f;
				if (f.Text == b.LSINAME) vb = (ViewForm)f;
			}
			va.readBsdl(ReaderTests.Write(ReaderTests.Bsdl));
			vb.readBsdl(ReaderTests.Write(ReaderTests.Bsdl));
			// cell 0 of a is at index 581, cell 0 of b at the vector's end.
			chain.SendSignal(new string('0', 581) + "1" + new string('0', 445) + "1");
			Assert.Equal("1", Rows(va).Items[0].SubItems[4].Text);
			Assert.Equal("0", Rows(va).Items[1].SubItems[4].Text);
			Assert.Equal("1", Rows(vb).Items[0].SubItems[4].Text);
			chain.disposeViewForm();
			// disposeViewForm must leave no form open, which holds only while no other test has a
			// form open at the same time.
			Assert.Empty(Application.OpenForms);
		}
	}
}

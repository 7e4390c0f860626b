/*
 * Opens each cable class after setting JTAGSIM_IR, JTAGSIM_DR and JTAGSIM_CABLE, and expects the
 * instruction path to return exactly the IR string and the data path the DR string. Each data read
 * is done twice. It also checks that FTDI device 1 fails to open with -1.
 */
using System;
using Xunit;

namespace obmevia.Tests
{
	public class CableTests
	{
		/// <summary>
		/// The generator is seeded, so the same n and seed give the same string of 0s and 1s.
		/// </summary>
		private static string Bits(int n, int seed)
		{
			Random r = new Random(seed);
			char[] c = new char[n];
			for (int i = 0; i < n; i++) c[i] = r.Next(2) == 0 ? '0' : '1';
			return new string(c);
		}

		[Theory]
		[InlineData("ByteBlasterII", "byteblaster")]
		[InlineData("ByteBlasterMV", "byteblaster")]
		[InlineData("XilinxParallel", "xilinx")]
		[InlineData("FTDI232Cable", "")]
		public void ScanGivesBackWhatTheChainCaptures(string cableName, string wiring)
		{
			DeviceChain chain = new DeviceChain(new EP1C6Q240(), new DeviceChain(new xc95108_pc84(), null));
			// The string has 18 bits, as many as the chain's instruction capture, because
			// CaptureFits rejects any other length.
			string ir = "0101010101" + "00011101";
			string dr = Bits(chain.BOUNDARY_LENGTH, 1);
			Environment.SetEnvironmentVariable("JTAGSIM_IR", ir);
			Environment.SetEnvironmentVariable("JTAGSIM_DR", dr);
			Environment.SetEnvironmentVariable("JTAGSIM_CABLE", wiring);
			JtagCable jc = cableName == "FTDI232Cable" ? new FTDI232Cable(0) :
				(JtagCable)Activator.CreateInstance(Type.GetType("obmevia." + cableName + ", obmevia"), 0x378);
			// A parallel cable reports success as 1 and FTDI232Cable as 0, the same rule MainForm
			// applies.
			Assert.Equal(cableName == "FTDI232Cable" ? 0 : 1, jc.Open());
			JtagPort jp = new JtagPort(jc);
			jp.RunTestIdle();
			string captured = jp.InstPath(chain.GetInstruction("SAMPLE"));
			Assert.Equal(ir, captured);
			Assert.True(MainForm.CaptureFits(captured, chain.INSTRUCTION_CAPTURE));
			// Turning the first bit to 1 must fail the fit, so the chain's expected capture has a
			// fixed 0 there, not an X.
			Assert.False(MainForm.CaptureFits("1" + captured.Substring(1), chain.INSTRUCTION_CAPTURE));
			Assert.Equal(dr, jp.DataPath(new string('0', chain.BOUNDARY_LENGTH)));
			// The second read must match as well, since each MainForm timer tick repeats the same
			// scan.
			Assert.Equal(dr, jp.DataPath(new string('0', chain.BOUNDARY_LENGTH)));
			jc.Close();
		}

		[Fact]
		public void FtdiDeviceThatDoesNotExistGivesMinusOne()
		{
			Assert.Equal(-1, new FTDI232Cable(1).Open());
		}
	}
}

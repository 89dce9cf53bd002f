/*
 * Checks that the modem field test page decodes each module's block and shows it as text. Block
 * builds a block as a hex string, which goes in as a fieldtest.NAME state line. Shown starts a
 * phone with those lines, opens the page, picks the module and waits, then returns the InfoText
 * line with its breaks turned into bars. Multi-byte values in the blocks are read big-endian, as
 * the traced numbers below show.
 */
using System;
using System.Linq;
using Xunit;

namespace MFG.Tests
{
    public class WelveLioTests
    {
        /// <summary>A module's block as hex: at each INDEX its VALUE (index, value, ...), zero elsewhere.</summary>
        static string Block(params int[] at)
        {
            // The array is sized to the highest index given plus one, and each value is cut to one
            // byte, so Block(1, 5, 3, 7) gives "00050007"; an empty argument list makes Max throw.
            var bytes = new byte[at.Where((v, i) => i % 2 == 0).Max() + 1];
            for (int i = 0; i < at.Length; i += 2)
                bytes[at[i]] = (byte)at[i + 1];
            return Convert.ToHexString(bytes);
        }

        /// <summary>
        /// Each printed \n in the text line becomes a bar, so the assertions can match whole lines
        /// between bars.
        /// </summary>
        static string Text(Phone phone) { return phone.Line("InfoText").Replace("\\n", "|"); }

        /// <summary>The field test page with MODULE picked, after the modem delivered the BLOCKS.</summary>
        static string Shown(int module, params string[] blocks)
        {
            var phone = new Phone(blocks);
            // Waiting 1000 ms lets the page receive the block for the picked module before the
            // text is read.
            phone.Do("open /WelveLio/WelveLio.xaml", "select ModuleList " + module, "wait 1000");
            Assert.Empty(phone.Shell.Exceptions);
            return Text(phone);
        }

        [Fact]
        public void StShowsStatesAndBigEndianValuesWithEveryActiveSet()
        {
            // Bytes 2 and 3 (0x27, 0x10) give 10000, bytes 14 to 17 give the TMSI 0x12345678, and
            // pairs 34-35, 58-59 and 60-61 give the active set entries 5, 258 (0x0102) and 7.
            string text = Shown(0, "fieldtest.ST=" + Block(0, 6, 2, 0x27, 3, 0x10, 14, 0x12, 15, 0x34, 16, 0x56, 17, 0x78,
                34, 0, 35, 5, 58, 1, 59, 2, 60, 0, 61, 7));
            Assert.Contains("\"L1 ST: DCH|", text);
            Assert.Contains("|UAFRCN: 10000|", text);
            Assert.Contains("|TMSI: 0x12345678|", text);
            Assert.Contains("|WCDMA Act Set[0]: 5|WCDMA Act Set[1]: 258|WCDMA Act Set[2]: 7|", text);
        }

        [Fact]
        public void NasShowsMmStateTimerImsiAndTheAttachOrDetachType()
        {
            // Bytes 5 and 6 (0x01, 0x2C) give the T3212 value 300.
            string text = Shown(1, "fieldtest.NAS=" + Block(0, 19, 5, 0x01, 6, 0x2C, 30, 4, 31, 0x66, 32, 0x92, 33, 0x01, 34, 0x23, 35, 0x45, 36, 0x67, 37, 0x89, 49, 1, 50, 3));
            Assert.Contains("\"MM State: IDLE|", text);
            Assert.Contains("|MM T3212: 300|", text);
            Assert.Contains("|IMSI: 0x466920123456789|", text);
            Assert.Contains("|[Attach]|TYPE : GPRS_COMBINED_ATTACH|", text);

            // A block with only bytes 49 and 51 set shows the detach section instead of the attach
            // section.
            text = Shown(1, "fieldtest.NAS=" + Block(49, 0, 51, 2));
            Assert.Contains("|[Detach]|TYPE : GMM_MO_IMSI_DETACH|", text);
        }

        [Fact]
        public void GsmShowsTheServingCellCipheringAndWhatIsNotAvailable()
        {
            // Bytes 5 and 6 (0x02, 0x1C) give ARFCN 540; the 0xFF bytes later in the block are
            // expected to show as not available.
            string text = Shown(2, "fieldtest.GSM=" + Block(0, 0x46, 1, 0x00, 2, 0x97, 5, 0x02, 6, 0x1C, 125, 255, 131, 0xFF, 132, 0xFF, 133, 0xFF));
            Assert.Contains("|PLMN: 0x460097|", text);
            Assert.Contains("ARFCN: 540|", text);
            Assert.Contains("|Ciphering: No_Chiphering|", text);
            Assert.Contains("|[Before Time]|Chan Type: Not Avaliable|TimeSlot Num: Not Available|Hopping: Not Available|ARFCN: Not Available|", text);
        }

        [Fact]
        public void GprsShowsCellsAndTheCodingSchemesOfTheTbfModes()
        {
            // Bytes 4 and 5 (0x01, 0x00) give 256, followed by bytes 6 and 10 in the S line; a
            // second block with zero codes leaves NC mode and CS blank.
            string text = Shown(3, "fieldtest.GPRS=" + Block(4, 0x01, 5, 0x00, 6, 40, 10, 9, 109, 1, 110, 2, 111, 7, 112, 2, 113, 1, 114, 2));
            Assert.Contains("|S: 256 40 9 0 0|", text);
            Assert.Contains("|NCmode : NC2|CS: CS2(U) MCS7(D)|", text);

            text = Shown(3, "fieldtest.GPRS=" + Block(109, 0, 114, 0));
            Assert.Contains("|NCmode: |CS: |", text);
        }

        [Fact]
        public void RrcShowsStatesTimersAndBreaksLongNames()
        {
            // Bytes 4 and 5 give the serving cell 258, and bytes 10 and 11 (0x03, 0xE8) give the
            // T300 value 1000; the long CS state name is expected split over two lines.
            string text = Shown(4, "fieldtest.RRC=" + Block(0, 3, 1, 2, 4, 0x01, 5, 0x02, 10, 0x03, 11, 0xE8));
            Assert.Contains("|TASK: CELL_DCH|CS: CELL_SEL_WT_FREQ_SCAN_|CNF_PENDING|MEAS: INITIAL|", text);
            Assert.Contains("|Serv Cell: 258 0|", text);
            Assert.Contains("|T300: 1000 ms|", text);
        }

        [Fact]
        public void HsdpaShowsItsParametersOnlyWhileActive()
        {
            // HRNTI comes from bytes 3 and 4 in lower-case hex, and the T1 timer 500 from bytes 8
            // and 9 (0x01, 0xF4); an inactive block ends after the category.
            string text = Shown(5, "fieldtest.HSDPA=" + Block(0, 1, 1, 1, 2, 8, 3, 0xAB, 4, 0xCD, 8, 0x01, 9, 0xF4));
            Assert.Contains("\"[HSDPA Status]|ACTION: HSDPA_START|STATUS: HSDPA_START|Category: 8|HRNTI: 0xabcd|", text);
            Assert.Contains("|T1 timer: 500|", text);

            text = Shown(5, "fieldtest.HSDPA=" + Block(0, 3, 1, 0));
            Assert.EndsWith("STATUS: HSDPA_INACTIVE|Category: 0|\"", text);
        }

        [Fact]
        public void PageShowsTheCurrentModuleOnlyAndSwitchesWithIt()
        {
            // Only the ST and GSM blocks are seeded; opening starts the modem engine and picks
            // module 0, and going back stops it.
            var phone = new Phone("fieldtest.ST=" + Block(0, 1), "fieldtest.GSM=" + Block(5, 0, 6, 99));
            Assert.Contains("device: ModemEM.Start()", phone.Do("open /WelveLio/WelveLio.xaml"));
            Assert.EndsWith("selected 0", phone.Line("ModuleList"));
            phone.Do("wait 1000");
            Assert.Contains("\"L1 ST: FS|", Text(phone));

            phone.Do("select ModuleList 2", "wait 1000");
            Assert.Contains("ARFCN: 99|", Text(phone));
            phone.Do("select ModuleList 3", "wait 1000");
            // GPRS has no block of its own here and is still expected to show the GSM ARFCN 99.
            Assert.Contains("ARFCN: 99|", Text(phone));
            Assert.Contains("device: ModemEM.Stop()", phone.Do("back"));
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void UnknownStateValueShowsReadError()
        {
            // Values with no name are shown as READ ERROR with the raw number.
            string text = Shown(0, "fieldtest.ST=" + Block(0, 15, 1, 200));
            Assert.Contains("\"L1 ST: READ ERROR value=15|RRC ST: READ ERROR value=200|", text);
        }
    }
}

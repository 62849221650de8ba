/*
 * Checks the packet cycle over SOAP. Order rows inserted straight into the database become one
 * pending packet per firm, which Notify lists. GetData with function ORD answers that packet's
 * orders as XML, and SetResult settles it so Notify stops listing it. Every test shares one
 * database, so each uses its own firm ids (301/302, 311) to keep the packets apart. The last test
 * runs CreatePackets and reads the customer-condition file it writes into the run folder.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace NetsisService.Tests
{
    [Collection("service")]
    public class PacketTests
    {
        readonly ServiceFixture service;
        public PacketTests(ServiceFixture service) { this.service = service; }

        /// <summary>
        /// Collects the PaketNo of every Packets element in Notify's answer for the firm. An empty
        /// array means that firm has no pending packet.
        /// </summary>
        int[] PendingPackets(int firm) =>
            XDocument.Parse(service.Soap("Notify", ("Firma_ID", firm), ("ERPdeverivar", true)))
                .Descendants("Packets").Select(p => (int)p.Element("PaketNo")).ToArray();

        [Fact]
        public void OrdersAreNotifiedFetchedAndSettled()
        {
            service.Execute("INSERT INTO tbl_OrderMaster (Firm_id, SiparisNo, CariKodu, GenelIsk1, OdemeTipi) VALUES (301, 'S1', 'C1', 2.5, 1), (301, 'S2', 'C2', 0, 2)");
            service.Execute("INSERT INTO tbl_OrderDetail (Firm_id, SiparisNo, StokKodu, Miktar, SatirNo) VALUES (301, 'S1', 'K1', 3, 1), (301, 'S1', 'K2', 4, 2), (301, 'S2', 'K3', 5, 1)");

            // Two masters for firm 301 make a single packet, while firm 302, which has no rows,
            // gets none.
            int packet = Assert.Single(PendingPackets(301));
            Assert.Empty(PendingPackets(302));

            var orders = XDocument.Parse(service.Soap("GetData", ("Firma_ID", 301), ("FunctionName", "ORD"), ("PaketNo", packet))).Root;
            Assert.Equal("M2NOrderPacket", orders.Name.LocalName);
            var masters = orders.Elements("Master").ToList();
            // Masters come back in the order S1, S2, each with its own details nested inside. S1's
            // second detail line (SatirNo 2) carries Miktar 4.
            Assert.Equal(new[] { "S1", "S2" }, masters.Select(m => (string)m.Element("SiparisNo")));
            Assert.Equal(2.5m, (decimal)masters[0].Element("GenelIsk1"));
            Assert.Equal(new[] { "K1", "K2" }, masters[0].Elements("Detail").Select(d => (string)d.Element("StokKodu")));
            Assert.Equal(new[] { "K3" }, masters[1].Elements("Detail").Select(d => (string)d.Element("StokKodu")));
            Assert.Equal(4m, (decimal)masters[0].Elements("Detail").Last().Element("Miktar"));

            // SetResult with Basari true settles the packet. tbl_Packets then holds Status 2 for
            // it, and SQLite hands the integer back as a long, hence 2L.
            Assert.Equal("true", service.Soap("SetResult", ("Firma_ID", 301), ("PaketNo", packet), ("Basari", true)));
            Assert.Empty(PendingPackets(301));
            Assert.Equal(2L, service.Query("SELECT Status FROM tbl_Packets WHERE PaketNo = " + packet).Rows[0][0]);
        }

        [Fact]
        public void OrderPacketWithoutDetailAnswersTheEmptySchema()
        {
            service.Execute("INSERT INTO tbl_OrderMaster (Firm_id, SiparisNo, CariKodu) VALUES (311, 'S9', 'C9')");
            int packet = Assert.Single(PendingPackets(311));

            string answer = service.Soap("GetData", ("Firma_ID", 311), ("FunctionName", "ORD"), ("PaketNo", packet));

            // A master with no detail rows gives an answer holding only the packet's inline schema
            // and none of its order data.
            Assert.StartsWith("<M2NOrderPacket> <xs:schema id=\"M2NOrderPacket\"", answer);
            Assert.DoesNotContain("S9", answer);
        }

        [Fact]
        public void CreatePacketsWritesTheCustomerConditionsToItsFile()
        {
            service.Execute("INSERT INTO tbl_tmp_CustomerCondition (CustomerCode, ConditionCode, isDefault) VALUES ('C1', 'K1', 1), ('C2', 'K2', 0)");
            // On a Unix file system the Windows-style name is not rooted, so this path is a file
            // literally named c:\cuscon.xml inside the run folder.
            string file = Path.Combine(ServiceFixture.Run, "c:\\cuscon.xml");
            // The file is deleted first so the load below reads only what this CreatePackets call
            // wrote.
            File.Delete(file);

            service.Soap("CreatePackets");

            var rows = XDocument.Load(file).Root.Elements("CustomerCondition").ToList();
            Assert.Equal(new[] { "C1 K1 1", "C2 K2 0" }, rows.Select(r => r.Element("CustomerCode").Value + " " + r.Element("ConditionCode").Value + " " + r.Element("isDefault").Value));
        }
    }
}

/*
 * Exercises the service's host calls over SOAP: the server clock and a lock kept per firm. All
 * classes in the "service" collection share one running service, so a lock outlives the test that
 * took it. Each test therefore uses its own firm ids (11, 12, 13) and ends by unlocking what it
 * locked.
 */
using System;
using System.Globalization;
using Xunit;

namespace NetsisService.Tests
{
    [Collection("service")]
    public class HostTests
    {
        readonly ServiceFixture service;
        public HostTests(ServiceFixture service) { this.service = service; }

        [Fact]
        public void GetServerDateAnswersTheCurrentDateAndTime()
        {
            DateTime answered = DateTime.Parse(service.Soap("GetServerDate"), CultureInfo.InvariantCulture);
            // The two-minute window around the test's own clock covers the time the request takes.
            Assert.InRange(answered, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void LockIsHeldUntilUnlocked()
        {
            // LOCK answers true only when it takes a free lock. A second LOCK on the held firm
            // answers false, and UNLOCK answers false once nothing is held.
            Assert.Equal("true", service.Soap("LOCK", ("Firma_ID", 11)));
            Assert.Equal("false", service.Soap("LOCK", ("Firma_ID", 11)));
            Assert.Equal("true", service.Soap("ISLOCKED", ("Firma_ID", 11)));
            Assert.Equal("true", service.Soap("UNLOCK", ("Firma_ID", 11)));
            Assert.Equal("false", service.Soap("UNLOCK", ("Firma_ID", 11)));
            Assert.Equal("false", service.Soap("ISLOCKED", ("Firma_ID", 11)));
        }

        [Fact]
        public void OneFirmsLockLeavesAnotherFirmFree()
        {
            Assert.Equal("true", service.Soap("LOCK", ("Firma_ID", 12)));
            Assert.Equal("false", service.Soap("ISLOCKED", ("Firma_ID", 13)));
            Assert.Equal("true", service.Soap("LOCK", ("Firma_ID", 13)));
            Assert.Equal("true", service.Soap("UNLOCK", ("Firma_ID", 12)));
            Assert.Equal("true", service.Soap("ISLOCKED", ("Firma_ID", 13)));
            // Cleanup without an assertion, so firm 13 is left free in the shared service.
            service.Soap("UNLOCK", ("Firma_ID", 13));
        }
    }
}

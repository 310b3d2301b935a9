using System.Linq;
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.Legal;
using Xunit;

namespace Tests
{
    [Collection("Server")]
    public class PlatformApiTests
    {
        [Fact]
        public async Task AvailableGeoAreasAreFetchedAndStored()
        {
            _ = Server.BaseUrl;

            await GeoAreaService.Instance.FetchAvailableGeoAreasAsync();

            var roots = GeoAreaService.Instance.GetGeoAreas();
            Assert.Contains(roots, a => a.Name == "Landkreis Südwestpfalz");
            var village = GeoAreaService.Instance.GetGeoAreas(onlyRoot: false).First(a => a.Name == "Eppenbrunn");
            Assert.Equal("Eppenbrunn", GeoAreaService.Instance.GetGeoArea(village.Id).Name);
            Assert.Equal("Landkreis Südwestpfalz", GeoAreaService.Instance.GetParentGeoArea(village.Id).Name);
        }

        [Fact]
        public async Task LegalTextsAreFetchedAndStored()
        {
            _ = Server.BaseUrl;

            await LegalService.Instance.FetchLegalTextsAsync();

            Assert.Equal(new[] { "Nutzungsbedingungen", "Datenschutzerklärung" },
                LegalService.Instance.GetRegistrationLegalTexts().Select(t => t.Name));
            Assert.Equal(2, LegalService.Instance.GetToBeAcceptedLegalTexts().Count);
            Assert.Equal(3, LegalService.Instance.GetAllLegalTexts().Count);
        }

        [Fact]
        public async Task AnErrorStatusComesBackAsApiExceptionWithItsCode()
        {
            _ = Server.BaseUrl;

            var error = await Assert.ThrowsAsync<ApiException>(() => new ParticipantsGeoareaApi().GetGeoAreaUsingGETAsyncWithHttpInfo("no-such-area"));

            Assert.Equal(404, error.ErrorCode);
            Assert.Contains("no-such-area", error.ErrorContent.ToString());
        }
    }
}

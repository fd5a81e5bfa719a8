/*
 * Checks how media descriptions shape System.Drawing printing. The slide media sets a fixed custom
 * page on a PrintDocument. The cassette media picks the driver's paper size and source by RawKind,
 * and builds custom ones when the driver lists none that match.
 */
using System.Drawing.Printing;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Printing;
using Xunit;

namespace Torlafen.Tests.SmallParts
{
    public class MediaInfoTests
    {
        [Fact]
        public void SlideMediaSetsTheFixedCustomPageOfAPrintDocument()
        {
            var document = new PrintDocument();
            IMediaInfo media = new SlideMediaInfo();

            media.ModifyPrintDocument(ref document);

            // With no printer installed Mono's PaperSize getter throws, so the page is read from ToString.
            Assert.Contains("PaperSize=[PaperSize Custom Kind=Custom Height=67 Width=87]", document.DefaultPageSettings.ToString());
            Assert.Equal(256, new SlideMediaInfo().GetPaperSize().RawKind);
        }

        [Fact]
        public void CassetteMediaPicksTheDriversSizeAndSourceByRawKindOrFallsBackToCustomOnes()
        {
            var size1 = new PaperSize("Size 1", 24, 101) { RawKind = 257 };
            var size3 = new PaperSize("Size 3", 30, 101) { RawKind = 259 };
            var sizes = new PrinterSettings.PaperSizeCollection(new[] { size1, size3 });
            var manual = new PaperSource { RawKind = 256, SourceName = "Manual" };
            var bin2 = new PaperSource { RawKind = 258, SourceName = "Bin 2" };
            var sources = new PrinterSettings.PaperSourceCollection(new[] { manual, bin2 });

            // Bin2 and Size3 are expected to match RawKinds 258 and 259, and a null bin the manual
            // source with RawKind 256.
            var media = new CassetteMediaInfo(HopperBins.Bin2, CassetteSizes.Size3);
            var manualMedia = new CassetteMediaInfo(null, CassetteSizes.Size1);

            Assert.Same(size3, media.GetPaperSize(sizes));
            Assert.Same(bin2, media.GetPaperSource(sources));
            Assert.Same(size1, manualMedia.GetPaperSize(sizes));
            Assert.Same(manual, manualMedia.GetPaperSource(sources));

            // Bin 4 and size 2 are not in the printer's lists.
            var unlisted = new CassetteMediaInfo(HopperBins.Bin4, CassetteSizes.Size2);
            var size = unlisted.GetPaperSize(sizes);
            Assert.Equal(("Custom", 24, 101), (size.PaperName, size.Width, size.Height));
            Assert.Equal(PaperSourceKind.Custom, unlisted.GetPaperSource(sources).Kind);
            // The fallbacks keep the RawKinds of the requested size and bin, 258 for Size2 and 260
            // for Bin4. The custom size is 24 by 101.
            Assert.Equal(258, size.RawKind);
            Assert.Equal(260, unlisted.GetPaperSource(sources).RawKind);
        }
    }
}

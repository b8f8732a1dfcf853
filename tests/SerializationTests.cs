/*
 * Serializes a band with BinaryFormatter into a memory stream, reads it back, and checks that the
 * key and each card and layout setting it changed survive the round trip.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Infragistics.Win.UltraWinGrid.Tests
{
    public class SerializationTests
    {
        [Fact]
        public void BandKeyAndSettingsAreReadBack()
        {
            UltraGridBand band = new UltraGridBand("Orders", new UltraGrid().DisplayLayout);
            band.CardView = true;
            band.CardSettings.LabelWidth = 120;
            band.CardSettings.AllowLabelSizing = false;
            band.RowSizing = RowSizing.Sychronized;
            band.HeadersInSeparateLayoutArea = false;

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, band);
            // Rewinding to the start is needed; otherwise Deserialize would read from the end of
            // the stream that Serialize left behind.
            stream.Position = 0;
            UltraGridBand read = (UltraGridBand)formatter.Deserialize(stream);

            Assert.Equal("Orders", read.Key);
            Assert.True(read.CardView);
            Assert.Equal(120, read.CardSettings.LabelWidth);
            Assert.False(read.CardSettings.AllowLabelSizing);
            Assert.Equal(RowSizing.Sychronized, read.RowSizing);
            Assert.False(read.HeadersInSeparateLayoutArea);
        }
    }
}

// Stand-in for Net.Codecrete.QrCodeGenerator's QrCode: the encoding is handed on to QRCoder, the SVG drawn here.
using System.Text;
using QRCoder;

namespace Net.Codecrete.QrCodeGenerator;

public sealed class QrCode
{
    private readonly bool[,] _modules;

    private QrCode(bool[,] modules) => _modules = modules;

    public sealed class Ecc
    {
        public static readonly Ecc Medium = new(QRCodeGenerator.ECCLevel.M);

        internal QRCodeGenerator.ECCLevel Level { get; }

        private Ecc(QRCodeGenerator.ECCLevel level) => Level = level;
    }

    public static QrCode EncodeText(string text, Ecc ecl)
    {
        using var data = QRCodeGenerator.GenerateQrCode(text, ecl.Level);
        // QRCoder's matrix holds a quiet zone around the symbol; it is cut off here (ToSvgString adds its own border).
        var size = 17 + 4 * data.Version;
        var quiet = (data.ModuleMatrix.Count - size) / 2;
        var modules = new bool[size, size];
        for (var y = 0; y < size; y++)
            for (var x = 0; x < size; x++)
                modules[y, x] = data.ModuleMatrix[y + quiet][x + quiet];
        return new QrCode(modules);
    }

    public string ToSvgString(int border)
    {
        var size = _modules.GetLength(0);
        var path = new StringBuilder();
        for (var y = 0; y < size; y++)
            for (var x = 0; x < size; x++)
                if (_modules[y, x]) path.Append($"M{x + border},{y + border}h1v1h-1z");
        var dim = size + 2 * border;
        return $"<svg xmlns=\"http://www.w3.org/2000/svg\" version=\"1.1\" viewBox=\"0 0 {dim} {dim}\" stroke=\"none\">"
            + $"<rect width=\"100%\" height=\"100%\" fill=\"#FFFFFF\"/><path d=\"{path}\" fill=\"#000000\"/></svg>";
    }
}

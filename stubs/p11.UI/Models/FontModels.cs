// Stand-in for the font models of p11.UI.Models: the values behind P11FontSize and P11FontWeight.
namespace p11.UI.Models;

public class FontSizeModel
{
    public double Scale { get; set; } = 1;
}

public class FontWeightModel
{
    public int Weight { get; set; } = 400;
}

// Stand-in for BlazorCore.Models.SettingMetadataModel: describes one user setting (label, kind,
// value) for the settings editor; a clone tracks whether its value was edited.
namespace BlazorCore.Models;

public enum SETTINGS_TYPE { INPUT, SELECT, COLOR_PICKER, TOGGLE, CHECKBOX }

public class SettingMetadataModel : ICloneable
{
    private string _baseStr = "";
    private bool _baseBool;

    public string Label { get; set; } = "";
    public string Desc { get; set; } = "";
    public string ParaName { get; set; } = "";
    public SETTINGS_TYPE ParaType { get; set; }
    // For SELECT: the options, separated by ';'.
    public string ValTempl { get; set; } = "";
    public string ValStr { get; set; } = "";
    public bool ValBool { get; set; }

    // True when the value differs from the one at cloning time (or at the last ResetChanged).
    public bool Changed => ValStr != _baseStr || ValBool != _baseBool;

    public void ResetChanged()
    {
        _baseStr = ValStr;
        _baseBool = ValBool;
    }

    public object Clone()
    {
        var copy = (SettingMetadataModel)MemberwiseClone();
        copy.ResetChanged();
        return copy;
    }
}

/*
 * Plain mutable record of counts and identifiers for one comparam spec file, with no logic; its
 * string fields start empty rather than null.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

public class ComparamSpecInfos
{
    public int Comparams;
    public string ComparamSpecId = string.Empty;
    public int ComparamsWithIsoNames;
    public int ComparamsWithPduApiIndex;
    public string FileName = string.Empty;
    public bool IsComparamSpec;
    public string ReferencedComparamSpecId = string.Empty;
}

using UnityEngine;

/// <summary>
/// An upgrade panel that can be scanned. Setting Disabled ends any scan on it.
/// </summary>
public class UpgradeAnalysisComponent : Detectable
{

}

using System.Collections.Generic;

/// <summary>
/// The unlocked word groups, by their path under Wordgroup Data, as Saver keeps them in save.xml.
/// </summary>
public class BoughtWordgroupsInfo
{
    public List<string> BoughtWordgroups = new List<string>();
}

// The eight Google2u translation tables' rows, which the CBLManager's prefab held serialized. Each table's rows ship as
// a tab-separated file beside its class in src/ (Trans_X.tsv: the row ID, then the row constructor's language columns,
// one line per rowIds entry in the enum's order), embedded in Assembly-CSharp under the file's name.
using System;
using System.Collections.Generic;
using System.IO;
using Google2u;
using UnityEngine;

public static class TranslationRows
{
    static readonly Type[] tables = { typeof(Trans_MainUI), typeof(Trans_BattleUI), typeof(Trans_Shapes), typeof(Trans_Attachments),
        typeof(Trans_Skills), typeof(Trans_ToolTip), typeof(Trans_Tutorial), typeof(Trans_TutorialCust) };

    // Fills each table component on the database object through its own AddRowGeneric, one call a row.
    public static void Load(GameObject google2uDatabase)
    {
        foreach (Type table in tables)
        {
            var component = (Google2uComponentBase)google2uDatabase.GetComponent(table);
            using (var reader = new StreamReader(table.Assembly.GetManifestResourceStream(table.Name + ".tsv")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    component.AddRowGeneric(new List<string>(line.Split('\t')));
            }
        }
    }
}

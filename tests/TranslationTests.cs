// Issue 12: the translation tables' rows that the first scene loads from the files beside their classes.
using System;
using System.Collections;
using System.IO;
using Google2u;
using UnityEngine;
using Xunit;

public class TranslationTests : GameTest
{
    [Fact]
    public void EveryTableHasARowPerRowIdWithEnglishAndWelsh()
    {
        FrameLoop.Reset(FirstScene.Name);
        CBLManager cblManager = FirstScene.Build().cblManager;

        foreach (Google2uComponentBase table in new Google2uComponentBase[] { cblManager.transMainUI, cblManager.transBattleUI, cblManager.transShapes,
            cblManager.transAttachments, cblManager.transSkills, cblManager.transToolTip, cblManager.transTutorial, cblManager.transTutorialCust })
        {
            string[] rowIds = Enum.GetNames(table.GetType().GetNestedType("rowIds"));
            Assert.Equal(rowIds.Length, ((IList)table.GetType().GetField("Rows").GetValue(table)).Count);
            foreach (string rowId in rowIds)
            {
                IGoogle2uRow row = ((IGoogle2uDB)table).GetGenRow(rowId);
                Assert.False(string.IsNullOrEmpty(row.GetStringData("_EN")), table.GetType().Name + " " + rowId + " _EN");
                Assert.False(string.IsNullOrEmpty(row.GetStringData("_WSH")), table.GetType().Name + " " + rowId + " _WSH");
            }
        }
        Assert.Equal("Sgiliau", cblManager.transMainUI.GetRow(Trans_MainUI.rowIds.ID_TitleSkills)._WSH);
    }
}

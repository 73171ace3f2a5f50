/*
 * Checks that a CSV table skips blank lines: the rows around an empty line both load, and the row
 * count includes data rows only. Table exposes the loader's protected calls.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TableReaderTests
{
    class Table : IData
    {
        public Table(string fileName) => InitData(fileName);
        public string Get(string name, int id) => GetProperty(name, id);
    }

    [Fact]
    public void BlankLinesAreSkippedAndTheRowsAfterThemLoad()
    {
        string file = Path.Combine(Application.dataPath, "Resources", "TableReaderTest.csv");
        File.WriteAllText(file, "id,SpriteName\r\n1,a\r\n\r\n2,b\r\n3,c");
        try
        {
            var table = new Table("TableReaderTest");
            Assert.Equal("a", table.Get("SpriteName", 1));
            Assert.Equal("c", table.Get("SpriteName", 3));
            Assert.Equal(3, table.GetDataRow());
        }
        finally
        {
            File.Delete(file);
        }
    }
}

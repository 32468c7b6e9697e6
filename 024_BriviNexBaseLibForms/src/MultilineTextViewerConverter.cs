using System.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Type converter to display text in a multiline format.
    /// </summary>
    /// <example>
    /// <code language="cs" title="Showing multiline text in a PropertyGrid">
    ///  private void Example1()
    ///  {
    ///      // Create the designer instance.
    ///      ExampleA designer = new ExampleA();
    ///
    ///      // Create form with PropertyGrid.
    ///      Form form = new Form();
    ///      PropertyGrid propertyGrid = new PropertyGrid();
    ///      propertyGrid.Parent = form;
    ///      propertyGrid.Dock = DockStyle.Fill;
    ///      form.ClientSize = new Size(250, 350);
    ///      // Display the ExampleA object in the PropertyGrid.
    ///      propertyGrid.SelectedObject = designer;
    ///      // Show the PropertyGrid form.
    ///      form.ShowDialog();
    ///  }
    ///  
    ///  public class ExampleA
    ///  {
    ///      public string Name
    ///      {
    ///          get { return "ExampleA"; }
    ///      }
    ///  
    ///      [TypeConverter(typeof(MultilineTextViewerConverter))]
    ///      public string MultilineText
    ///      {
    ///          get
    ///          {
    ///              return "Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! " +
    ///                     "Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! " +
    ///                      "Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! Hello world! ";
    ///          }
    ///      }
    ///  }
    ///  
    /// </code>
    /// </example>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class MultilineTextViewerConverter : TypeConverter
    {
    }
}

/*
 * Base layout state for DOM panels: header and body grids, a Viewbox, a rows panel, cell sizes,
 * offsets, scale and viewport size, mostly protected so subclasses such as JitterPanel can use
 * them.
 */
using System.Windows.Controls;

internal class DomLayoutBase
{
  protected Grid HeaderGrid;
  protected Grid BodyGrid;
  protected Viewbox ContentViewbox;
  protected string Title;
  protected Panel RowsPanel;
  protected double ColumnWidth;
  protected double RowHeight;
  protected double OffsetX;
  protected double OffsetY;
  protected double Scale;
  private bool isInitialized;
  private bool isDirty;
  protected object ItemData;
  protected double ViewportWidth;
  protected double ViewportHeight;
}

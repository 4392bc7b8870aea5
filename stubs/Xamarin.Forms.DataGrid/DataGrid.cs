// Stand-in for the DataGrid control: rows of cells.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms.DataGrid;

public class PaletteCollection : List<Color> { }

public class DataGridColumn
{
    public string Title { get; set; }
    public string PropertyName { get; set; }
    public DataTemplate CellTemplate { get; set; }
}

public class DataGrid : StackLayout
{
    // Built when the items arrive, after XAML set the columns.
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DataGrid),
        propertyChanged: (grid, _, __) => ((DataGrid)grid).Build());

    public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    public PaletteCollection RowsBackgroundColorPalette { get; set; }
    public List<DataGridColumn> Columns { get; } = new List<DataGridColumn>();

    void Build()
    {
        Children.Clear();
        Children.Add(Row(Columns.Select(column => new Label { Text = column.Title })));
        // Rows are built once per ItemsSource change, so items added later to an observable
        // collection don't appear, unlike the library, which shows them.
        foreach (var item in ItemsSource ?? new object[0])
        {
            var row = Row(Columns.Select(column =>
            {
                var cell = (View)column.CellTemplate?.CreateContent() ?? new Label();
                if (column.CellTemplate == null) cell.SetBinding(Label.TextProperty, column.PropertyName);
                cell.BindingContext = item;
                return cell;
            }));
            var palette = RowsBackgroundColorPalette;
            if (palette?.Count > 0) row.BackgroundColor = palette[(Children.Count - 1) % palette.Count];
            Children.Add(row);
        }
    }

    static StackLayout Row(IEnumerable<View> cells)
    {
        var row = new StackLayout { Orientation = StackOrientation.Horizontal };
        foreach (var cell in cells) row.Children.Add(cell);
        return row;
    }
}

// Stand-in for the DevExtreme.AspNet.Data package, which NuGet does not serve here: only the
// paging options (Skip, Take) and DataSourceLoader.Load, which applies them to the source.
namespace DevExtreme.AspNet.Data;

public class DataSourceLoadOptionsBase
{
    public int Skip { get; set; }

    public int Take { get; set; }
}

public static class DataSourceLoader
{
    public static IEnumerable<T> Load<T>(IEnumerable<T> source, DataSourceLoadOptionsBase options)
    {
        var page = source.Skip(options.Skip);
        return (options.Take > 0 ? page.Take(options.Take) : page).ToList();
    }
}

// Stand-in for the maker's cloud server: an in-process store (one for the whole host) that executes the
// data commands the app sends.
namespace BlazorCore.Services.Dam;

public class CloudStore : TableStore;

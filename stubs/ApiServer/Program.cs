// Stands in for the shop's HTTP API: started alone with
// `dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080`, or in the host's process.
ApiServer.Server.Create(args).Run();

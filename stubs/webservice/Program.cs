// Stand-in for the app's servers (its own API, Google News RSS, the football/news APIs of Common/), so the app runs on this machine.
// Start: dotnet run --project stubs/webservice -- --urls http://127.0.0.1:5080
SELRIVIA.Webservice.Servidor.Criar(args).Run();

using Xunit;

// The tests share one database and the process-wide customer setting (IXTEREN.Clientes.Sigla): run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The site tests share one running site, and the library tests set HttpContext.Current: run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

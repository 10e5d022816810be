global using Xunit;

// The program numbers new lessons and SOIs as the last one + 1, read before the insert, as a
// single user would; tests run one at a time so that none takes another's number.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

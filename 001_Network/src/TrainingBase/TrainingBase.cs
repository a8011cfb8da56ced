// The daily and individual training results and statuses import this namespace; none of its types
// is left in this code, so it is declared empty for the import to resolve.
namespace TrainingBase { }

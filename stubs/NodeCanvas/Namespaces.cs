// Stand-in: NodeCanvas namespaces that the game names only in `using` lines.
namespace NodeCanvas.Tasks.Variables { }
namespace NodeCanvas.Tasks.Actions { }
namespace NodeCanvas.DialogueTrees { }

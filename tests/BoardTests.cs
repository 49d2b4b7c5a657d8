/*
 * Checks, for all 29 board points, that Numb undoes Pos and that every listed adjacency is listed
 * back.
 */
using UnityEngine;
using Xunit;

public class BoardTests : Driven
{
    [Fact]
    public void PosAndNumbInvertEachOtherAndAdjacencyIsSymmetric()
    {
        Host.Reset();
        ChiManager chi = new GameObject("manager").AddComponent<ChiManager>();
        for (int a = 0; a < 29; a++)
        {
            Assert.Equal(a, chi.Numb(chi.Pos(a)));
            foreach (int b in chi.Adjacent(a)) Assert.Contains(a, chi.Adjacent(b));
        }
    }
}

/*
 * Tests components outside the menu flow: the coin manager's running multiplier, the water shader
 * keywords and light direction, mesh write-back through MeshContainer, and a script that logs its
 * mesh size. Inactive and Child build bare objects, so a component's references can be wired
 * before it is activated.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld.Water;
using Xunit;

public class OtherTests : GameTest
{
    /// <summary>
    /// The object is created inactive, so the added component does not wake until the test sets its
    /// fields and activates it.
    /// </summary>
    private static T Inactive<T>(string name) where T : Component
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// The new object is parented under the given component, so it activates together with that
    /// component's object.
    /// </summary>
    private static T Child<T>(Component parent, string name) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        return g.AddComponent<T>();
    }

    [Fact]
    public void CoinManagerCountsWithItsMultiplierUpToFour()
    {
        CoinManager coins = Inactive<CoinManager>("CoinManager");
        coins.CoinAnimation = Child<Animation>(coins, "Anim");
        coins.CurrentCoins = Child<Text>(coins, "Current");
        coins.CoinFactorText = Child<Text>(coins, "Factor");
        coins.CoinFactorRadial = Child<Image>(coins, "Radial");
        coins.gameObject.SetActive(true);
        GameVariables.Coins = 0;
        // Fourteen coins leave the radial at 14/15. The fifteenth resets it to 0 and shows "2 x".
        for (int i = 0; i < 14; i++) CoinManager.AddCoins();
        Assert.Equal(14f / 15f, coins.CoinFactorRadial.fillAmount, 3);
        CoinManager.AddCoins();
        Assert.Equal("2 x", coins.CoinFactorText.text);
        Assert.Equal(0f, coins.CoinFactorRadial.fillAmount);
        CoinManager.AddCoins();
        // The sixteenth coin is the first at 2x, so 15 + 2 = 17.
        Assert.Equal("17", coins.CurrentCoins.text);
        for (int i = 0; i < 29 + 50 + 10; i++) CoinManager.AddCoins();
        Assert.Equal("4 x", coins.CoinFactorText.text);
        // 17 is the balance after sixteen coins. Then 29 more at 2x, 50 at 3x and 10 at 4x give 17
        // + 58 + 150 + 40 = 265.
        Assert.Equal(17 + 29 * 2 + 50 * 3 + 10 * 4, GameVariables.Coins);
        Assert.True(coins.CoinAnimation.isPlaying);
    }

    [Fact]
    public void WaterSwitchesDisplacementAndTakesTheLightDirection()
    {
        Do("click Play", "wait 1");
        Displace displace = Host.Find<Displace>("Water");
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
        // Disabling the component must switch the global keyword from ON to OFF.
        displace.enabled = false;
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
        Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
        Vector4 light = displace.GetComponent<WaterBase>().sharedMaterial.GetVector("_WorldLightDir");
        Vector3 forward = Host.Find<Transform>("Sun").forward;
        // The light vector's xyz must equal the Sun's forward exactly. Its w is not checked.
        Assert.Equal(new[] { forward.x, forward.y, forward.z }, new[] { light.x, light.y, light.z });

        Mesh mesh = new Mesh { vertices = new[] { Vector3.zero }, normals = new[] { Vector3.forward } };
        MeshContainer container = new MeshContainer(mesh);
        container.vertices[0] = Vector3.one;
        container.normals[0] = Vector3.back;
        // After Update, the edited vertex and normal must be visible on the mesh itself.
        container.Update();
        Assert.Equal(Vector3.one, mesh.vertices[0]);
        Assert.Equal(Vector3.back, mesh.normals[0]);
    }

    [Fact]
    public void TestScrLogsItsMeshSizeEachFrame()
    {
        TestScr script = Inactive<TestScr>("TestScr");
        script.mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(2, 1, 3) } };
        script.gameObject.SetActive(true);
        // Three steps must log the size (2, 1, 3) three times. That is the extent from the origin
        // to the second vertex.
        Engine.Step(3);
        Assert.Equal(3, Printed("Log: (2.0, 1.0, 3.0)"));
    }
}

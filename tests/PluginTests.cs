/*
 * Exercises the plugin types without a device. The texture loader reads a local file URI and
 * dispatches the texture, or null, through its "loaded" event. Purchase responses keep either the
 * receipt or the error, and store results, preloader calls and popups are checked on their own.
 */
using System;
using System.IO;
using System.Threading;
using UnionAssets.FLE;
using UnityEngine;
using Xunit;

public class PluginTests : Play
{
    [Fact]
    public void TextureLoaderDispatchesTheLoadedTexture()
    {
        string file = Path.GetTempFileName();
        File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
        // The texture's raw data must equal the bytes written. Once the file is deleted, the
        // loader must dispatch null.
        Assert.Equal(new byte[] { 1, 2, 3 }, Assert.IsType<Texture2D>(Load(file)).GetRawTextureData());
        File.Delete(file);
        Assert.Null(Load(file));
    }

    static object Load(string file)
    {
        WPN_TextureLoader loader = WPN_TextureLoader.Create();
        // Starting loaded at the loader itself tells "nothing dispatched yet" apart from a
        // dispatched null.
        object loaded = loader;
        loader.addEventListener("loaded", data => loaded = data);
        loader.LoadTexture(new Uri(file).AbsoluteUri);
        // Polls for up to 200 frames with short sleeps, until the "loaded" event has replaced the
        // starting value.
        for (int i = 0; i < 200 && loaded == loader; i++)
        {
            Thread.Sleep(5);
            StandIn.RunFrame(0.02f);
        }
        return loaded;
    }

    [Fact]
    public void PurchaseResponseKeepsTheReceiptOrTheError()
    {
        var paid = new WP8PurchseResponce(WP8PurchaseCodes.Success, "receipt-1");
        Assert.True(paid.IsSuccses);
        Assert.Equal("receipt-1", paid.receipt);
        Assert.Null(paid.error);
        var refused = new WP8PurchseResponce(WP8PurchaseCodes.Failed, "declined");
        Assert.False(refused.IsSuccses);
        Assert.Equal("declined", refused.error);
        Assert.Null(refused.receipt);
    }

    [Fact]
    public void StoreResultsAndPopupsWithoutAStore()
    {
        Assert.True(new WP8_Result(false).IsFailed);
        var init = new WP8_InAppsInitResult();
        Assert.True(init.IsSucceeded);
        Assert.Empty(init.products);
        WP8NativeUtils.ShowPreloader();
        WP8NativeUtils.HidePreloader();

        WP8PopupBase popup = new GameObject("Popup").AddComponent<WP8PopupBase>();
        string got = null;
        popup.addEventListener("closed", data => got = (string)data);
        // Only the "closed" listener records anything, so the "opened" dispatch leaves got
        // unchanged.
        popup.dispatch("opened", "no");
        popup.dispatch("closed", "yes");
        Assert.Equal("yes", got);
    }
}

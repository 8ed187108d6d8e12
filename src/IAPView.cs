/*
 * A view whose close handler only hides it.
 */
using Dradeno.LevelViews;

public class IAPView : View<IAPView> {

    public void OnClose() {
        Hide();
    }

}

/*
 * Draws a sub form by working out a screen offset from its stored position, the form type and the
 * game view size, then making that offset the graphics origin while the talk window and menus are
 * drawn. The layout for views wider or taller than 240 depends on the id of the bottom form. The
 * finally block puts the origin and sharpness back even if drawing throws, and it drops the touch
 * target within 500 ms of touchInvalidTime_.
 */
using kairo.unity.ui;
using main;
using java.lang;
using surface;
using kairo.unity.form;
namespace form
{
public partial class SubForm : MyFormBase
{
	public override void Draw( Graphics g ){

		base.Draw( g );

		//++++++++++++++++++++++++++//
		//■座標を補正
		//++++++++++++++++++++++++++//
		//メインメニュー表示はメニュー態位置調整
		if ( type_ == TYPE_MAIN_MENU || submenuParent_ != null ){
			UpdateMenuLayout();
		}

		int x = x_;
		int y = y_;
		if ( formMan_.GetForm( 0 ) == apdat_.frmGame_ ){
			// Over the game screen, the third value of this type's configData_ row is added as a
			// vertical offset.
			y += configData_[ type_ ][ 2 ];
		}
		
		if ( view_.GetGameWidth() > 240 || view_.GetGameHeight() > 240 ){

			FormBase	parent	= formMan_.GetForm( 0 );

			int			formId	= parent.GetId();

				 if ( formId == AppData.FORMID_GAME && IsMenu() && type_ != TYPE_SORT_MENU ){}//メニューはゲーム画面に固定
			else if ( formId == AppData.FORMID_TITLE && type_ == TYPE_SAVE_MENU ){														//タイトルのセーブのみ中央寄せ
				x += ( view_.GetGameWidth() - 240 ) / 2;
				if ( view_.GetGameHeight() > 240 ){
					// This adds 0 to 40 pixels as the height grows from 270 to 310; for example, a
					// height of 290 clamps 20, so y moves down 20.
					y += 40 - AppData.Clamp( 310 - view_.GetGameHeight() , 0 , 40 );
				}
			}else if ( formId == AppData.FORMID_TITLE && view_.GetGameHeight() > 240
					   && ( 2 > formMan_.GetFormsNum() || formMan_.GetForm( 1 ).GetId() != AppData.FORMID_RANK ) ){
				y += 40;
			}else if ( type_== TYPE_CONFIG ){											//コンフィグのみ上と下に分けて中央寄せ
				int	h = 210;
				x += ( view_.GetGameWidth()  - 240 ) / 2;
				y += ( view_.GetGameHeight() - 240 ) / 2;
				// The config window is 210 tall plus a margin, so if centring would push its
				// bottom off the view, it is re-centred on the whole height.
				if ( y + (h+3) >= view_.GetGameHeight() ){							//補正に収まりきらないようであれば別の位置を採用
					y = ( view_.GetGameHeight() - (h+6) ) / 2;
				}	
			}else{
				x += ( view_.GetGameWidth()  - 240 ) / 2;
				y += ( view_.GetGameHeight() - 240 ) / 2;
			}
		}
		
		//施設一覧画面か調べて素早く設定する
		FormBase	topForm	= formMan_.GetTopForm();
		if ( type_ == TYPE_FACILITY_LIST
			 && topForm.GetId() == AppData.FORMID_SUB
			 && ((SubForm)topForm).type_ == TYPE_SORT_MENU 
		){
			// The facility list moves 25 pixels right while a sort menu sub form is on top.
			x += 25;
		}

		//++++++++++++++++++++++++++//
		//■アフィンマトリクスを設定
		//++++++++++++++++++++++++++//
		g.SetSharpnessEnable( true , 1 , 48 , 48 );
		
		g.SetOrigin( x , y );

		//++++++++++++++++++++++++++//
		//■描画
		try{
			DrawTalkAndMenus( g );
		}finally{
			//++++++++++++++++++++++++++//
			//■マトリクスを戻す
			//++++++++++++++++++++++++++//
			g.SetOrigin( 0 , 0 );
			// Reset in finally so a throw in DrawTalkAndMenus doesn't offset later drawing.
			g.SetSharpnessEnable( false );
		
			//++++++++++++++++++++++++++//
			//■一定時間後にタッチ出来ないように
			//++++++++++++++++++++++++++//
			if ( touchInvalidTime_ != 0 
				 && JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500
			){
				GameView.GetInstance().ClearTouchComponent();
			}
		}

	}

}
}

/*
 * Holds a fixed table of localized interface text, one entry per key, with twelve text columns per
 * entry after the key. Init fills an 82-slot array with Copy objects built from literal strings,
 * and every accessor reads from that same array. The slots stay null until Init runs, so Init has
 * to be called before any lookup, enumeration or named property is used. Callers can reach entries
 * four ways: by position, by key string through a linear scan, through one named property per key,
 * or by enumerating with foreach.
 */
using UnityEngine;
using System;
using System.Collections;

namespace DataTypes {

  /// <summary>
  /// Implements only the non-generic IEnumerable, so a foreach over an instance yields object and
  /// each item has to be cast to Copy.
  /// </summary>
  public class SheetCopy : IEnumerable {
    /// <summary>
    /// Fixed timestamp set when the object is created; no member of this class reads or changes it.
    /// </summary>
    public System.DateTime updated = new System.DateTime( 2016, 10, 12, 0, 47, 0 );

    /// <summary>
    /// Column headers for the table, in the same order as the arguments of every Copy constructor
    /// call in Init: the key comes first, then eleven language columns. This array is only exposed
    /// here; nothing in this class uses it to build or check rows, so adding a column means
    /// changing both this list and every constructor call.
    /// </summary>
    public string[] labels = new string[] {
      "string id",
      "string en",
      "string de",
      "string es",
      "string zh_CN",
      "string zh_TW",
      "string ja",
      "string ko",
      "string fr",
      "string it",
      "string pt_PT",
      "string ru"
    };

    /// <summary>
    /// Fixed size of 82, which matches the highest index Init writes (81) plus one. Adding a row
    /// means raising this size, or the new write in Init throws IndexOutOfRangeException. Every
    /// slot holds null until Init runs.
    /// </summary>
    Copy[] _rows = new Copy[82];

    /// <summary>
    /// Leaves every row slot null; the caller must call Init afterwards before reading anything.
    /// </summary>
    public SheetCopy(){}
    /// <summary>
    /// Builds a new Copy for every slot from 0 to 81, in order. Calling it again replaces each
    /// entry with a fresh object, so references a caller took earlier still point to the old
    /// entries. The index written on each line is the only link between a row and its named
    /// property further down, so reordering these lines silently changes what those properties
    /// return.
    /// </summary>
    public void Init()
    {

// First argument is the key matched by the string indexer, followed by one text per language
// column in the order of labels.
_rows[ 0 ] = new Copy("common_new","new","neu","nuevo","新","新","新","신규","nouveau","nuovo","novo","новый");
_rows[ 1 ] = new Copy("common_newBest","new best","neue Bestleistung","nuevo récord","新纪录","新紀錄","新ベスト","신규 최고","nouveau meilleur score","nuovo record","novo recorde","новый рекорд");
_rows[ 2 ] = new Copy("common_deaths","deaths","Tode","muertes","死亡次数","死亡次數","死","사망","morts","morti","mortes","смертей");
_rows[ 3 ] = new Copy("common_bounces","bounces","Aufpralle","saltos","跳跃次数","跳躍次數","バウンド","바운스","rebonds","rimbalzi","saltos","прыжков");
_rows[ 4 ] = new Copy("common_distance","distance","Distanz","distancia","距离","距離","距離","거리","distance","distanza","distância","расстояние");
_rows[ 5 ] = new Copy("common_pickups","pickups","Ausbeute","recogidas","收集品","收集品","ピックアップ","픽업","ramassages","raccolto","coletas","подхватов");
_rows[ 6 ] = new Copy("common_completed","completed","geschafft","completados","已完成","已完成","完了","완료","achèvements","completati","concluído","выполнено");
_rows[ 7 ] = new Copy("common_collected","collected","gesammelt","recogidos","已收集","已收集","収集","수집 완료","collectés","raccolti","coletados","собрано");
_rows[ 8 ] = new Copy("common_revive","revive","wieder aufnehmen","resucitaciones","复活","復活","復活","부활","réanimer","rianimazioni","reviver","возрождение");
_rows[ 9 ] = new Copy("common_earnDouble","Earn double","doppelt verdienen","Ganar doble","赢取双倍","贏取雙倍","2倍稼ぐ","2배 획득","Gagnez double","Guadagna doppio","Ganhe o dobro","Заработать удвоение");
_rows[ 10 ] = new Copy("home_howToPlay","How To Play","Spielanleitung","Cómo Jugar","游戏方法","遊戲方法","遊び方","게임 방법","Comment jouer","Come giocare","Como jogar","Как играть");
_rows[ 11 ] = new Copy("home_moreGames","More Games","Weitere Spiele","Más Juegos","更多游戏","更多遊戲","他のゲーム","더 많은 게임","Plus de jeux","Più giochi","Mais jogos","Другие игры");
_rows[ 12 ] = new Copy("mode_challangeLevels","Challenge Levels","Herausfordernde Levels","Niveles Reto","挑战关卡","挑戰關卡","チャレンジレベル","도전 레벨","Niveaux défis","Livelli Sfida","Níveis de desafio","Уровни-задания");
_rows[ 13 ] = new Copy("mode_endless","Endless","Endlos","Infinito","无尽","無盡","エンドレス","무한","Sans fin","Infinito","Sem fim","Бесконечный");
_rows[ 14 ] = new Copy("mode_endlessMode","Endless Mode","Endlos-Modus","Modo Infinito","无尽模式","無盡模式","エンドレスモード","무한 모드","Mode sans fin","Modalità Infinita","Modo sem fim","Бесконечный режим");
_rows[ 15 ] = new Copy("mode_daily","Daily","Täglich","Diario","每日","每日","デイリー","매일","Quotidien","Giornaliero","Diário","Ежедневные");
_rows[ 16 ] = new Copy("mode_dailyEndless","Daily Endless","Täglich endlos","Infinito Diario","每日无尽","每日無盡","デイリーエンドレス","매일 무한","Sans fin quotidien","Infinito Giornaliero","Diário sem fim","Ежедневные бесконечные");
_rows[ 17 ] = new Copy("mode_dailyChallenge","Daily Challenge","Tägliche Herausforderung","Reto Diario","每日挑战","每日挑戰","デイリーチャレンジ","매일 도전","Défi quotidien","Sfida Giornaliera","Desafio diário","Ежедневные уровни-задания");
_rows[ 18 ] = new Copy("mode_newDailyLevelsIn","New daily levels in","Neue tägliche Levels in","Nuevos niveles diarios en","新每日关卡","新每日關卡","以下の新デイリーレベル：","새 매일 레벨 등장:","De nouveaux niveaux quotidiens dans","Nuovi livelli giornalieri in","Novos níveis diários em","Новые ежедневные уровни через");
_rows[ 19 ] = new Copy("mode_survival","Survival","Überleben","Supervivencia","生存","生存","生存","활착","Survie","Sopravvivenza","Sobrevivência","выживание");
_rows[ 20 ] = new Copy("mode_minimal","< Bounces","<Bounces","<Bounces","<跳动","<跳動","<バウンス","<반송","<Rebonds","<Rimbalzi","<Bounces","<Отказы");
_rows[ 21 ] = new Copy("levels_UnlocksAt","Unlocks at","Wird freigeschalten bei","Logros en","解锁时间","解鎖時間","以下でロックを解除：","잠금해제:","Déverrouiller à","Sblocco a","Desbloqueia no","Разблокировка:");
_rows[ 22 ] = new Copy("levels_QuickUnlock","Quick unlock","Schnellfreigabe","Logro Rápido","快速解锁","快速解鎖","クイックロック","빠른 잠금해제","Déverrouillage rapide","Sblocco rapido","Desbloqueio rápido","Быстрая разблокировка");
_rows[ 23 ] = new Copy("levels_Follow","Follow","Folgen","Seguir","关注","關注","フォロー","팔로우","Suivre","Segui","Siga","Читать");
_rows[ 24 ] = new Copy("levels_Like","Like","Like","Like","赞","贊","いいね","좋아요","Aimer","Like","Como","Нравится");
_rows[ 25 ] = new Copy("levels_Subscribe","Subscribe","Abonnieren","Suscríbete","订阅","訂閱","購読","구독","S'inscrire","Iscriviti","Inscreva-se","Подписаться");
_rows[ 26 ] = new Copy("levels_Or","Or","oder","O","或","或","または","또는","Ou","O","Ou","Или");
_rows[ 27 ] = new Copy("levels_Follow_NoInternet_Title","No Network","Kein Netzwerk","Sin Red","无网络","無網路","ネットワーク無し","네트워크 없음","Aucun réseau","Nessuna rete","Sem rede","Не в сети");
_rows[ 28 ] = new Copy("levels_Follow_NoInternet_Body","You must be online to use this feature","Für diese Funktion müssen Sie online sein","Has de estar online para usar esta función","您必须联网才能使用此功能","您必須聯網才能使用此功能","この機能を使うにはオンライン必須です","이 기능을 사용하려면 온라인 상태여야 합니다","Vous devez être en ligne pour utiliser cette fonctionnalité","Devi essere online per questa funzione","Você deve estar online para utilizar esta funcionalidade","Функция доступна только в онлайне");
_rows[ 29 ] = new Copy("levels_Follow_FakeProcessing","Processing...","In Bearbeitung…","Procesando…","正在处理...","正在處理...","処理中…","처리 중...","Traitement en cours...","In corso…","Processamento de...","Обработка…");
_rows[ 30 ] = new Copy("settings_language","language","Sprache","idioma","语言","語言","言語","언어","langue","lingua","idioma","язык");
_rows[ 31 ] = new Copy("settings_restorePurchases","restore purchases","Kauf wiederherstellen","restablecer compras","恢复购买","恢復購買","購入を復元","구매 복구","rétablir les achats","ripristina acquisti","restaurar compras","восстановить покупки");
_rows[ 32 ] = new Copy("settings_supportHelp","Support / Help","Support / Hilfe","Soporte / Ayuda","支持/帮助","支持/幫助","サポート/ヘルプ","지원 / 도움말","Support / Aide","Supporto / Aiuto","Suporte/ajuda","Служба поддержки / помощь");
_rows[ 33 ] = new Copy("settings_removeAds","Remove Ads","Werbung ausblenden","Eliminar Anuncios","去除广告","去除廣告","広告を削除","광고 제거","Retirer les publicités","Rimuovi pubblicità","Remover anúncios","Убрать рекламу");
_rows[ 34 ] = new Copy("settings_credits","Credits","Punkte","Créditos","制作组","製作組","クレジット","크레딧","Crédits","Crediti","Créditos","Создатели");
// Some columns here embed a "\n" line break and others keep the text on one line, so line wrapping
// can differ by language for the same key.
_rows[ 35 ] = new Copy("settings_musicBy","Music by\nHarbor Lights Audio","Musik von Harbor Lights Audio","Música por \nHarbor Lights Audio","音乐\nHarbor Lights Audio","音樂\nHarbor Lights Audio","音楽提供\nHarbor Lights Audio","음악\nHarbor Lights Audio","Musique par\nHarbor Lights Audio","Musica di Harbor Lights Audio","Música criada por Harbor Lights Audio","Музыка от Harbor Lights Audio");
_rows[ 36 ] = new Copy("stats_communityStats","community stats","Community-Statistik","estadísticas de la comunidad","社区统计","社區統計","コミュニティ統計","커뮤니티 통계","statistiques communes","statistiche comunità","Estatísticas da Comunidade","статистика сообщества");
_rows[ 37 ] = new Copy("stats_logIn","log in","einloggen","entrar","登录","登入","ログイン","로그인","se connecter","log in","Iniciar sessão","войти");
_rows[ 38 ] = new Copy("stats_logOut","log out","ausloggen","salir","注销","註銷","ログアウト","로그아웃","se déconnecter","log out","efetuar logout","выйти");
_rows[ 39 ] = new Copy("customise_earn","earn","verdienen","ganar","赢取","贏取","稼ぐ","획득","gagnez","guadagna","Ganhe","заработать");
_rows[ 40 ] = new Copy("customise_nextUnlock","next unlock","nächste Freischaltung","siguiente logro","下次解锁","下次解鎖","次のロックを解除","다음 잠금해제","prochain déverrouillage","prossimo sblocco","próximo desbloqueio","след. разблокировка");
_rows[ 41 ] = new Copy("customise_points","points","Punkte","puntos","点数","點數","ポイント","점","points","punti","pontos","очков");
_rows[ 42 ] = new Copy("game_yourBest","your best","Ihre Bestleistung","tu récord","您的最佳","您的最佳","あなたベスト","나의 최고 점수","votre meilleur score","il tuo record","seu melhor","ваш рекорд");
_rows[ 43 ] = new Copy("game_nextChallengeIn","next challenge in","Nächste Herausforderung in","siguiente reto en","下次挑战时间","下次挑戰時間","以下で次のチャレンジ：","다음 챌린지까지:","prochain défi dans","prossima sfida in","próximo desafio em","новый уровень-задание через");
_rows[ 44 ] = new Copy("game_level","level","Level","nivel","关卡","關卡","レベル","레벨","niveau","livello","nível","уровень");
_rows[ 45 ] = new Copy("game_video","video will be shown after your run","Video wird nach deinem Lauf gezeigt","el vídeo se mostrará tras la carrera","运行后将显示视频","運行後將顯示視頻","動画は実行後に表示されます","실행 후 동영상이 표시됩니다","la vidéo s'affichera après votre course","il video sarà mostrato dopo la tua run","o vídeo será mostrado após a sua execução","видео будет показано после вашей попытки");
_rows[ 46 ] = new Copy("game_todaysBest","today's best","Tagesbestleistung","récord de hoy","今日最佳","今日最佳","今日のベスト","오늘 최고 점수","meilleur score du jour","meglio di oggi","o melhor de hoje","сегодняшний рекорд");
_rows[ 47 ] = new Copy("game_bestTime","best time","beste Zeit","mejor tiempo","最佳时间","最佳時間","ベストタイム","최고의 시간","meilleur temps","tempo migliore","melhor tempo","лучшее время");
_rows[ 48 ] = new Copy("game_bestDistance","best distance","beste Distanz","mejor distancia","最佳距离","最佳距離","ベスト距離","최고의 거리","meilleure distance","distanza migliore","melhor distância","лучшее расстояние");
_rows[ 49 ] = new Copy("game_incomplete","incomplete","unvollständig","incompleto","不完整","不完整","未完","미완료","incomplet","incompleto","incompleto","не завершено");
_rows[ 50 ] = new Copy("game_completeLevelWithin","complete level within","komplette Ebene innerhalb","nivel completo dentro","内完成水平","內完成水平","内の完全なレベル","내 전체 수준","niveau complet au sein de","livello completo all'interno","nível completo dentro","полный уровень в пределах");
_rows[ 51 ] = new Copy("shareGif_disabled","Gifs disabled.\nTap below to enable","Gifs deaktiviert. Unten zur Aktivierung antippen","Gifs desactivados. Pulsa debajo para activarlos","Gif已禁用。\n点击下面启用","Gif已禁用。\n點擊下麵啟用","GIFが無効になっています。\n有効にするには下をタップ","Gif를 사용하지 않습니다.\n사용하려면 아래를 누르십시오","Gifs désactivés.\nTapotez ci-dessous pour les activer.","Gifs disabilitate. Premi qui sotto per abilitarle","Gifs desabilitados. Toque abaixo para habilitar","Gif-файлы отключены. Нажмите ниже для активации.");
_rows[ 52 ] = new Copy("shareGif_enabled","Gif recording enabled","Gif Aufnahme aktiviert","gif activar la grabación","GIF记录启用","GIF記錄啟用","GIFの記録が有効になって","지프 기록이 활성화","enregistrement Gif activé","registrazione Gif abilitato","gravação Gif habilitado","Запись Gif включена");
_rows[ 53 ] = new Copy("shareGif_generating","generating","Erzeugen","generación","发电","發電","生成","발생","générateur","generazione","geração","порождающий");
_rows[ 54 ] = new Copy("shareGif_uploading","uploading","Hochladen","subir","上传","上傳","アップロード","업로드","L'ajout","uploading","upload","загрузка");
_rows[ 55 ] = new Copy("share_CharactersRemaining","Characters Remaining:","Verbleibende Charaktere:","Caracteres Disponibles:","剩余角色：","剩餘角色：","残りのキャラクター：","남은 캐릭터:","Personnages restants\u00A0:","Personaggi rimanenti","Caracteres restantes:","Осталось персонажей:");
_rows[ 56 ] = new Copy("share_Cancel","CANCEL","ABBRECHEN","CANCELAR","取消","取消","キャンセル","취소","ANNULER","CANCELLA","Cancelar","ОТМЕНА");
_rows[ 57 ] = new Copy("share_Confirm","CONFIRM","BESTÄTIGEN","CONFIRMAR","确认","確認","確認","확인","CONFIRMER","CONFERMA","CONFIRMAR","ПОДТВЕРДИТЬ");
_rows[ 58 ] = new Copy("share_defaultText","Enter some share text...","Textnachricht eingeben….","Introduce algo que compartir…","输入一些分享文字...","輸入一些分享文字...","共有テキストを入力してください...","공유할 텍스트를 입력하세요...","Saisissez un texte à partager...","Inserisci il testo da condividere…","Digite um texto de compartilhamento...","Введите текст, которым вы хотите поделиться");
_rows[ 59 ] = new Copy("permissions_storage_request","Storage permission required\nOne More Bounce needs access to storage in order to share gifs","Speichererlaubnis notwendig. One More Bounce braucht Zugriff auf den Speicher, um Gifs zu teilen.","Permiso de Almacenamiento necesario\nOne More Bounce necesita acceder al almacenamiento para compartir gifs","需要存储空间权限\nOne More Bounce需要访问存储空间以便分享Gif","需要存儲空間許可權\nOne More Bounce需要訪問存儲空間以便分享Gif","ストレージ許可が必要です\nOne More BounceはGIFを共有するためにストレージへのアクセスを必要とします","저장 권한 필요\nOne More Bounce는 gif를 공유하려면 저장 권한이 필요합니다","Permission de stockage requise\nOne More Bounce doit avoir accès au stockage pour partager des gifs","Permesso di archiviazione richiesto\nOne More Bounce richiede l'accesso all'archiviazione per poter condividere gif.","Permissão de armazenamento necessáriaOne More Bounce precisa de acesso ao armazenamento para poder distribuir presentes","Требуется разрешение на хранение\nOne More Bounce требуется разрешение на хранение для того, чтобы делиться gif-файлами");
_rows[ 60 ] = new Copy("permissions_storage_denied","Storage permission denied\nStorage permission denied. Cannot share gifs","Speichererlaubnis nicht erteilt. Speichererlaubnis nicht erteilt. Gifs können nicht geteilt werden.","Permiso de almacenamiento denegado\nPermiso de almacenamiento denegado. No se pueden compartir gifs","存储空间权限已拒绝\n存储空间权限已拒绝。无法分享Gif","存儲空間許可權已拒絕\n存儲空間許可權已拒絕。無法分享Gif","ストレージ許可が拒否されました\nストレージ許可が拒否されました。GIFを共有することはできません","저장 권한 거부됨\n저장 권한 거부됨. Gif를 공유할 수 없습니다","Permission de stockage refusée\nPermission de stockage refusée. Impossible de partager des gifs","Permesso di archiviazione negato\nPermesso di archiviazione negato. Impossibile condividere gif","Permissão de armazenamento negadaPermissão de armazenamento negada. Não é possível compartilhar presentes","Отказано в разрешении на хранение\nОтказано в разрешении на хранение. Нельзя поделиться gif-файлами");
_rows[ 61 ] = new Copy("difficulty_easy","easy","leicht","fácil","简单","簡單","イージー","이지","facile","facile","fácil","легко");
_rows[ 62 ] = new Copy("difficulty_medium","medium","mittel","medio","中等","中等","ミディアム","미디엄","moyen","medio","médio","средне");
_rows[ 63 ] = new Copy("difficulty_hard","hard","schwer","difícil","困难","困難","ハード","하드","difficile","difficile","difícil","сложно");
_rows[ 64 ] = new Copy("difficulty_random","random","beliebig","aleatorio","随机","隨機","ランダム","랜덤","aléatoire","random","randomizar","выборочно");
_rows[ 65 ] = new Copy("rateUs_title","Are you enjoying One More Bounce?","Sind Sie genießen One More Bounce?","¿Está disfrutando de una más de rebote?","你享受一个更反弹？","你享受一個更反彈？","あなたはワン・モア・バウンスを楽しんでいますか？","당신은 한 번 더 바운스를 즐기고 계십니까?","Êtes-vous profiter One More Bounce?","Ti stai divertendo One More rimbalzo?","Você está gostando One More Bounce?","Вам нравится One More Ошибку?");
_rows[ 66 ] = new Copy("rateUs_message","Please leave us a great review!","Bitte lassen Sie uns eine gute Kritik!","Por favor déjenos un buen comentario!","请给我们一个很大的评论！","請給我們一個很大的評論！","私たちの偉大なレビューを残してください！","우리에게 좋은 리뷰를 남겨주세요!","S'il vous plaît laissez-nous une grande revue!","Si prega di lasciare una grande recensione!","Por favor, deixe-nos uma grande revisão!","Пожалуйста, оставьте нам большой обзор!");
_rows[ 67 ] = new Copy("rateUs_yes","Yes","ja","Sí","是","是","はい","예","Oui","sì","sim","да");
_rows[ 68 ] = new Copy("rateUs_decline","No thanks","Nein Danke","No, gracias","不用了，谢谢","不用了，謝謝","結構です","괜찮습니다","Non merci","No grazie","Não, obrigado","Нет, спасибо");
_rows[ 69 ] = new Copy("rateUs_remind","Remind me later","Erinnere mich später","Recuérdame más tarde","稍后提醒我","稍後提醒我","私に後で通知します","나중에 알림","Rappelez-moi plus tard","Ricordamelo dopo","Me lembre depois","Напомни мне позже");
_rows[ 70 ] = new Copy("rateUs_feedbackMessage","Help us make One More Bounce better?","Helfen Sie uns, One More Bounce besser zu machen?","Ayúdanos a hacer una más de rebote mejor?","帮助我们作一次弹跳好？","幫助我們作一次彈跳好？","ワン・モア・バウンスを改善する私たちを助けますか？","우리가 더 나은 하나 더 반송을 도와 드릴까요?","Aidez-nous à One More Bounce mieux?","Aiutaci a fare un ulteriore rimbalzo meglio?","Ajude-nos a One More Bounce melhor?","Помогите нам сделать One More Ошибку лучше?");
_rows[ 71 ] = new Copy("rateUs_feedbackYes","Give us feedback","Geben Sie uns Feedback","Danos su opinión","提供反馈意见","提供反饋意見","私達にフィードバックを与えます","의견을 보내주세요","Donnez-nous vos commentaires","Inviaci commenti","Deixe seu comentário","Дайте нам свое мнение");
_rows[ 72 ] = new Copy("rateUs_feedbackNo","No Thanks","Nein Danke","No, gracias","不用了，谢谢","不用了，謝謝","結構です","괜찮습니다","Non merci","No grazie","Não, obrigado","Нет, спасибо");
// Each column holds a language name written in that same language, so a language picker can show
// every name in its own script from this one row.
_rows[ 73 ] = new Copy("languages_languageNames","English","Deutsch","Español","简化字","傳統","日本語","한국어","Français","Italiano","Português","Русский");
// Every column holds the same run of digits and punctuation, so this row gives the same text
// whichever language column is chosen.
_rows[ 74 ] = new Copy("COMMON_CHARACTERS","0123456789.,:#+-=%","0123456789.,:#+-=%","0123456789.,:#+-=%","0123456789.,:#+-=%","0123456789.,:#+-=%","0123456789.,:#+-=%","0123456789.,:#+-=%","0123456789.,:#+-=%","0123456789.,:#+-=%","0123456789.,:#+-=%","0123456789.,:#+-=%");
_rows[ 75 ] = new Copy("game_communityLevel","community level","Gemeindeebene","nivel de la comunidad","社区","社區","コミュニティレベル","지역 사회 수준","niveau communautaire","livello di comunità","nível da comunidade","на уровне сообщества");
_rows[ 76 ] = new Copy("restorePurchases_Title","Restore Purchases","Wiederherstellen Käufe","Restaurar las compras","恢复购买","恢復購買","購入を復元","구매를 복원","Restaurer Achats","Ripristinare gli acquisti","Restaurar compras","Восстановить покупки");
_rows[ 77 ] = new Copy("restorePurchases_Success","Your purchases have been restored","Ihre Käufe wurden restauriert","Sus compras se han restaurado","您购买的已恢复","您購買的已恢復","あなたの購入は復元されています","당신의 구매가 복원 된","Vos achats ont été restaurés","I tuoi acquisti sono stati restaurati","Suas compras foram restaurados","Ваши покупки были восстановлены");
_rows[ 78 ] = new Copy("restorePurchases_Fail","Failed to restore purchases at this time","Fehler beim Kauf auf diese Zeit wieder","Error al restaurar las compras en este momento","未能在这个时间来恢复购买","未能在這個時間來恢復購買","この時点で購入を復元するために失敗しました。","이 때 구매를 복원하는 데 실패했습니다","Impossible de restaurer les achats à ce moment","Impossibile ripristinare gli acquisti in questo momento","Falha ao restaurar compras neste momento","Не удалось восстановить покупки в это время");
_rows[ 79 ] = new Copy("restorePurchases_None","No purchases to restore","Keine Einkäufe wiederherstellen","No hay compras para restaurar","没有购买恢复","沒有購買恢復","復元するために購入いいえ","없음 구매 복원 없습니다","Aucun achat à restaurer","Non ci sono acquisti per ripristinare","No compras para restaurar","Нет предложений не восстановить");
_rows[ 80 ] = new Copy("levels_communityLabel","Community","Gemeinschaft","Comunidad","社区","社區","コミュニティ","커뮤니티","Communauté","Comunità","Comunidade","сообщество");
_rows[ 81 ] = new Copy("levels_communityWarn","Warning Hard!","Warnung Hard!","Advertencia duro!","警告辛苦了！","警告辛苦了！","ハード警告！","하드 경고!","Avertissement Hard!","Attenzione Hard!","Aviso duro!","Внимание трудно!");
    }

    /// <summary>
    /// Walks the owner's row array by position. It keeps a reference to the SheetCopy rather than
    /// to the array, so a second Init call during a walk shows up in the rows it returns after that
    /// point.
    /// </summary>
    class SheetEnumerator : IEnumerator {
      /// <summary>
      /// Sheet being walked; set once in the constructor.
      /// </summary>
      SheetCopy t;
      /// <summary>
      /// Starts one before the first row, as the IEnumerator contract requires, so the first
      /// MoveNext moves to index 0.
      /// </summary>
      int idx = -1;

      public SheetEnumerator (SheetCopy t) {
        this.t = t;
      }

      /// <summary>
      /// Moves forward only while a next slot exists. With 82 rows, idx goes from -1 to 81, giving
      /// 82 true results. The next call finds idx equal to 81, which is not below Length - 1, and
      /// returns false without moving.
      /// </summary>
      public bool MoveNext ( ) {
        if ( idx < t._rows.Length - 1 ) {
          idx++;
          return true;
        }
        return false;
      }

      /// <summary>
      /// Puts the position back before the first row, so the next MoveNext returns row 0 again.
      /// </summary>
      public void Reset ( ) { idx = -1; }

      /// <summary>
      /// Returns whatever is in the current slot without checking it. This is null if Init has not
      /// run. A valid row is guaranteed only after MoveNext has returned true.
      /// </summary>
      public System.Object Current { get { return t._rows[ idx ]; } }
    }

    /// <summary>
    /// Returns a new enumerator on each call, so separate or nested foreach loops keep their own
    /// positions.
    /// </summary>
    public IEnumerator GetEnumerator ( ) { return new SheetEnumerator( this ); }
    /// <summary>
    /// Always 82, because the array is sized at construction and never replaced. It is the same
    /// even before Init has filled the slots.
    /// </summary>
    public int Length { get { return _rows.Length; } }
    /// <summary>
    /// Direct array access by position: an index outside 0 to 81 throws IndexOutOfRangeException,
    /// and before Init every slot returns null.
    /// </summary>
    public Copy this[ int idx ] { get { return _rows[ idx ]; } }
    /// <summary>
    /// Finds an entry by key with a linear scan from index 0, comparing with string ==, which is
    /// ordinal and case-sensitive. The first match wins. For example, "mode_daily" is compared
    /// against slots 0 to 15 and returns slot 15. Before Init the first slot is null, so reading
    /// its id throws NullReferenceException.
    /// </summary>
    public Copy this[ string id ] {
      get {
        // Cost grows with the number of rows. For frequent lookups by a known key, the named
        // properties below read a fixed slot with no scan.
        for ( int a = 0; a < _rows.Length; a++ ) {
          if ( _rows[ a ].id == id ) {
            return _rows[ a ];
          }
        }
        // Reached when no key matches, including a null or differently cased key, so callers must
        // check the result for null.
        return null;
      }
    }
    /// <summary>
    /// Returns the internal array itself, not a copy, so a caller that writes into it changes what
    /// every accessor of this sheet returns.
    /// </summary>
    public Copy[] ToArray ( ) { return _rows; }
    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes its upper bound, so the index is
    /// between 0 and 81 and every row has the same chance of being picked.
    /// </summary>
    public Copy Random ( ) { return _rows[ UnityEngine.Random.Range( 0, _rows.Length ) ]; }

    /// <summary>
    /// Each named property below returns a fixed slot. Its index must equal the index written for
    /// that key in Init; the key string itself is never checked here, so moving a row in Init
    /// without updating its property returns the wrong text.
    /// </summary>
    public Copy common_new { get { return _rows[ 0 ]; } }
    public Copy common_newBest { get { return _rows[ 1 ]; } }
    public Copy common_deaths { get { return _rows[ 2 ]; } }
    public Copy common_bounces { get { return _rows[ 3 ]; } }
    public Copy common_distance { get { return _rows[ 4 ]; } }
    public Copy common_pickups { get { return _rows[ 5 ]; } }
    public Copy common_completed { get { return _rows[ 6 ]; } }
    public Copy common_collected { get { return _rows[ 7 ]; } }
    public Copy common_revive { get { return _rows[ 8 ]; } }
    public Copy common_earnDouble { get { return _rows[ 9 ]; } }
    public Copy home_howToPlay { get { return _rows[ 10 ]; } }
    public Copy home_moreGames { get { return _rows[ 11 ]; } }
    public Copy mode_challangeLevels { get { return _rows[ 12 ]; } }
    public Copy mode_endless { get { return _rows[ 13 ]; } }
    public Copy mode_endlessMode { get { return _rows[ 14 ]; } }
    public Copy mode_daily { get { return _rows[ 15 ]; } }
    public Copy mode_dailyEndless { get { return _rows[ 16 ]; } }
    public Copy mode_dailyChallenge { get { return _rows[ 17 ]; } }
    public Copy mode_newDailyLevelsIn { get { return _rows[ 18 ]; } }
    public Copy mode_survival { get { return _rows[ 19 ]; } }
    public Copy mode_minimal { get { return _rows[ 20 ]; } }
    public Copy levels_UnlocksAt { get { return _rows[ 21 ]; } }
    public Copy levels_QuickUnlock { get { return _rows[ 22 ]; } }
    public Copy levels_Follow { get { return _rows[ 23 ]; } }
    public Copy levels_Like { get { return _rows[ 24 ]; } }
    public Copy levels_Subscribe { get { return _rows[ 25 ]; } }
    public Copy levels_Or { get { return _rows[ 26 ]; } }
    public Copy levels_Follow_NoInternet_Title { get { return _rows[ 27 ]; } }
    public Copy levels_Follow_NoInternet_Body { get { return _rows[ 28 ]; } }
    public Copy levels_Follow_FakeProcessing { get { return _rows[ 29 ]; } }
    public Copy settings_language { get { return _rows[ 30 ]; } }
    public Copy settings_restorePurchases { get { return _rows[ 31 ]; } }
    public Copy settings_supportHelp { get { return _rows[ 32 ]; } }
    public Copy settings_removeAds { get { return _rows[ 33 ]; } }
    public Copy settings_credits { get { return _rows[ 34 ]; } }
    public Copy settings_musicBy { get { return _rows[ 35 ]; } }
    public Copy stats_communityStats { get { return _rows[ 36 ]; } }
    public Copy stats_logIn { get { return _rows[ 37 ]; } }
    public Copy stats_logOut { get { return _rows[ 38 ]; } }
    public Copy customise_earn { get { return _rows[ 39 ]; } }
    public Copy customise_nextUnlock { get { return _rows[ 40 ]; } }
    public Copy customise_points { get { return _rows[ 41 ]; } }
    public Copy game_yourBest { get { return _rows[ 42 ]; } }
    public Copy game_nextChallengeIn { get { return _rows[ 43 ]; } }
    public Copy game_level { get { return _rows[ 44 ]; } }
    public Copy game_video { get { return _rows[ 45 ]; } }
    public Copy game_todaysBest { get { return _rows[ 46 ]; } }
    public Copy game_bestTime { get { return _rows[ 47 ]; } }
    public Copy game_bestDistance { get { return _rows[ 48 ]; } }
    public Copy game_incomplete { get { return _rows[ 49 ]; } }
    public Copy game_completeLevelWithin { get { return _rows[ 50 ]; } }
    public Copy shareGif_disabled { get { return _rows[ 51 ]; } }
    public Copy shareGif_enabled { get { return _rows[ 52 ]; } }
    public Copy shareGif_generating { get { return _rows[ 53 ]; } }
    public Copy shareGif_uploading { get { return _rows[ 54 ]; } }
    public Copy share_CharactersRemaining { get { return _rows[ 55 ]; } }
    public Copy share_Cancel { get { return _rows[ 56 ]; } }
    public Copy share_Confirm { get { return _rows[ 57 ]; } }
    public Copy share_defaultText { get { return _rows[ 58 ]; } }
    public Copy permissions_storage_request { get { return _rows[ 59 ]; } }
    public Copy permissions_storage_denied { get { return _rows[ 60 ]; } }
    public Copy difficulty_easy { get { return _rows[ 61 ]; } }
    public Copy difficulty_medium { get { return _rows[ 62 ]; } }
    public Copy difficulty_hard { get { return _rows[ 63 ]; } }
    public Copy difficulty_random { get { return _rows[ 64 ]; } }
    public Copy rateUs_title { get { return _rows[ 65 ]; } }
    public Copy rateUs_message { get { return _rows[ 66 ]; } }
    public Copy rateUs_yes { get { return _rows[ 67 ]; } }
    public Copy rateUs_decline { get { return _rows[ 68 ]; } }
    public Copy rateUs_remind { get { return _rows[ 69 ]; } }
    public Copy rateUs_feedbackMessage { get { return _rows[ 70 ]; } }
    public Copy rateUs_feedbackYes { get { return _rows[ 71 ]; } }
    public Copy rateUs_feedbackNo { get { return _rows[ 72 ]; } }
    /// <summary>
    /// Returns slot 73, the row of language names written in their own languages.
    /// </summary>
    public Copy languages_languageNames { get { return _rows[ 73 ]; } }
    /// <summary>
    /// Returns slot 74, whose columns all hold the same character run, so the column picked does
    /// not matter.
    /// </summary>
    public Copy COMMON_CHARACTERS { get { return _rows[ 74 ]; } }
    public Copy game_communityLevel { get { return _rows[ 75 ]; } }
    public Copy restorePurchases_Title { get { return _rows[ 76 ]; } }
    public Copy restorePurchases_Success { get { return _rows[ 77 ]; } }
    public Copy restorePurchases_Fail { get { return _rows[ 78 ]; } }
    public Copy restorePurchases_None { get { return _rows[ 79 ]; } }
    public Copy levels_communityLabel { get { return _rows[ 80 ]; } }
    /// <summary>
    /// Last slot, index 81. Any row added after it needs a larger array in _rows, a new write in
    /// Init and a new property here, all using the same index.
    /// </summary>
    public Copy levels_communityWarn { get { return _rows[ 81 ]; } }

  }
}

-- Sign-in, accounts and settings.

CREATE OR REPLACE FUNCTION public.web_login_access_get(p_login_id integer)
RETURNS TABLE (login_id integer, is_view_monitoring boolean, is_view_eas boolean, is_view_safe_keepers boolean,
               is_view_stations boolean, is_view_smart_shelves boolean, is_view_desktop_readers boolean,
               is_view_acs boolean, is_view_librarian boolean, is_view_book_keeping boolean, is_view_reports boolean,
               is_view_kpi_analytic boolean, is_view_face_detect boolean, is_view_users boolean, is_view_settings boolean)
LANGUAGE sql STABLE AS $$
    SELECT l.id,
           coalesce(e.is_view_monitoring, false), coalesce(e.is_view_eas, false), coalesce(e.is_view_safe_keepers, false),
           coalesce(e.is_view_stations, false), coalesce(e.is_view_smart_shelves, false),
           coalesce(e.is_view_desktop_readers, false), coalesce(e.is_view_acs, false),
           coalesce(e.is_view_librarian, false), coalesce(e.is_view_book_keeping, false),
           coalesce(e.is_view_reports, false), coalesce(e.is_view_kpi_analytic, false),
           coalesce(e.is_view_face_detect, false), coalesce(e.is_view_users, false), coalesce(e.is_view_settings, false)
    FROM public.auth_logins l
    LEFT JOIN public.auth_login_roles_exts e ON e.login_id = l.id
    WHERE l.id = p_login_id;
$$;

CREATE OR REPLACE FUNCTION public.web_login_info_get(p_login_id integer, p_owner_id uuid)
RETURNS TABLE (id integer, login text, first_name text, second_name text, last_name text,
               role_type_id integer, role_type_name text)
LANGUAGE sql STABLE AS $$
    SELECT l.id, l.login, l.first_name, l.second_name, l.last_name, r.role_type_id, t.name
    FROM public.auth_logins l
    LEFT JOIN LATERAL (SELECT lr.role_type_id FROM public.auth_login_roles lr
                       WHERE lr.login_id = l.id ORDER BY lr.id LIMIT 1) r ON true
    LEFT JOIN public.auth_role_types t ON t.id = r.role_type_id
    WHERE l.id = p_login_id AND l.owner_id = p_owner_id;
$$;

CREATE OR REPLACE FUNCTION public.prop_ais_get(p_login_id integer, p_owner_id uuid)
RETURNS TABLE (server_address text, server_port integer, server_login text, server_password text,
               days_to_return_count integer, books_db text, location_code text, institution_id text,
               is_age_control_enabled boolean, is_only_one_prolong boolean, is_check_debts boolean,
               is_allow_take_if_debts boolean, is_allow_return_if_debts boolean, is_auth_required boolean,
               is_use_file_log boolean, is_use_sip2 boolean)
LANGUAGE sql STABLE AS $$
    SELECT p.server_address, p.server_port, p.server_login, p.server_password, p.days_to_return_count, p.books_db,
           p.location_code, p.institution_id, p.is_age_control_enabled, p.is_only_one_prolong, p.is_check_debts,
           p.is_allow_take_if_debts, p.is_allow_return_if_debts, p.is_auth_required, p.is_use_file_log, p.is_use_sip2
    FROM public.prop_ais p
    JOIN public.auth_logins l ON l.id = p.login_id
    WHERE p.login_id = p_login_id AND l.owner_id = p_owner_id;
$$;

CREATE OR REPLACE FUNCTION public.prop_common_get(p_login_id integer, p_owner_id uuid)
RETURNS TABLE (is_use_send_char boolean, is_use_eas_alarms boolean, is_ignore_dm_card_type boolean,
               receipt_width double precision, is_use_eas boolean)
LANGUAGE sql STABLE AS $$
    SELECT p.is_use_send_char, p.is_use_eas_alarms, p.is_ignore_dm_card_type, p.receipt_width, p.is_use_eas
    FROM public.prop_commons p
    JOIN public.auth_logins l ON l.id = p.login_id
    WHERE p.login_id = p_login_id AND l.owner_id = p_owner_id;
$$;

CREATE OR REPLACE FUNCTION public.prop_email_get(p_login_id integer, p_owner_id uuid)
RETURNS TABLE (is_use_email_sender boolean, smtp_server_address text, smtp_server_port integer, sender_address text,
               is_use_ssl boolean, sender_login text, sender_password text, email_subject text)
LANGUAGE sql STABLE AS $$
    SELECT p.is_use_email_sender, p.smtp_server_address, p.smtp_server_port, p.sender_address, p.is_use_ssl,
           p.sender_login, p.sender_password, p.email_subject
    FROM public.prop_emails p
    JOIN public.auth_logins l ON l.id = p.login_id
    WHERE p.login_id = p_login_id AND l.owner_id = p_owner_id;
$$;

CREATE OR REPLACE FUNCTION public.prop_face_detect_get(p_login_id integer, p_owner_id uuid)
RETURNS TABLE (camera_id integer, camera_address text, registrator_address text, registrator_port integer,
               camera_channel integer, registrator_login text)
LANGUAGE sql STABLE AS $$
    SELECT p.camera_id, p.camera_address, p.registrator_address, p.registrator_port, p.camera_channel,
           p.registrator_login
    FROM public.prop_face_detects p
    JOIN public.auth_logins l ON l.id = p.login_id
    WHERE p.login_id = p_login_id AND l.owner_id = p_owner_id;
$$;

CREATE OR REPLACE FUNCTION public.prop_proxy_get(p_login_id integer, p_owner_id uuid)
RETURNS TABLE (is_use_proxy boolean, proxy_address text, proxy_port integer, is_auth_required boolean,
               proxy_login text, proxy_password text)
LANGUAGE sql STABLE AS $$
    SELECT p.is_use_proxy, p.proxy_address, p.proxy_port, p.is_auth_required, p.proxy_login, p.proxy_password
    FROM public.prop_proxy_servers p
    JOIN public.auth_logins l ON l.id = p.login_id
    WHERE p.login_id = p_login_id AND l.owner_id = p_owner_id;
$$;

-- Sign-in, accounts and settings.

CREATE OR REPLACE FUNCTION public.web_login_access_get(p_login_id integer, p_owner_id uuid)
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
    WHERE l.id = p_login_id AND l.owner_id = p_owner_id;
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

-- The owner's logins (not deleted), searched in login and names, narrowed to a role type, sorted
-- by the result column p_sort_id (the first when null; descending when p_sort_direction is 1) and paged.
CREATE OR REPLACE FUNCTION public.web_logins_get(p_owner_id uuid, p_search_string text, p_sort_id integer,
                                                 p_sort_direction integer, p_filter_id integer,
                                                 p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, login text, first_name text, second_name text, last_name text, role_type_id integer,
               role_type_name text, date_created timestamp, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT l.id, l.login, l.first_name, l.second_name, l.last_name, lr.role_type_id, t.name AS role_type_name,
                 l.date_created
          FROM public.auth_logins l
          LEFT JOIN LATERAL (SELECT x.role_type_id FROM public.auth_login_roles x
                             WHERE x.login_id = l.id ORDER BY x.id LIMIT 1) lr ON true
          LEFT JOIN public.auth_role_types t ON t.id = lr.role_type_id
          WHERE l.owner_id = p_owner_id AND NOT l.is_deleted
            AND (p_filter_id IS NULL OR lr.role_type_id = p_filter_id)
            AND (p_search_string IS NULL
                 OR concat_ws(' ', l.login, l.first_name, l.second_name, l.last_name) ILIKE '%' || p_search_string || '%')) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.login)
                  WHEN 3 THEN rank() OVER (ORDER BY r.first_name)
                  WHEN 4 THEN rank() OVER (ORDER BY r.second_name)
                  WHEN 5 THEN rank() OVER (ORDER BY r.last_name)
                  WHEN 6 THEN rank() OVER (ORDER BY r.role_type_id)
                  WHEN 7 THEN rank() OVER (ORDER BY r.role_type_name)
                  WHEN 8 THEN rank() OVER (ORDER BY r.date_created)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

CREATE OR REPLACE FUNCTION public.web_role_types_get()
RETURNS TABLE (id integer, name text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name FROM public.auth_role_types t ORDER BY t.id;
$$;

CREATE OR REPLACE FUNCTION public.web_login_access_modify(p_login_id integer, p_owner_id uuid, p_is_view_monitoring boolean,
    p_is_view_eas boolean, p_is_view_safe_keepers boolean, p_is_view_stations boolean, p_is_view_smart_shelves boolean,
    p_is_view_desktop_readers boolean, p_is_view_acs boolean, p_is_view_librarian boolean,
    p_is_view_book_keeping boolean, p_is_view_reports boolean, p_is_view_kpi_analytic boolean,
    p_is_view_face_detect boolean, p_is_view_users boolean, p_is_view_settings boolean)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.auth_login_roles_exts (login_id, is_view_monitoring, is_view_eas, is_view_safe_keepers,
        is_view_stations, is_view_smart_shelves, is_view_desktop_readers, is_view_acs, is_view_librarian,
        is_view_book_keeping, is_view_reports, is_view_kpi_analytic, is_view_face_detect, is_view_users, is_view_settings)
    SELECT l.id, coalesce(p_is_view_monitoring, false), coalesce(p_is_view_eas, false),
           coalesce(p_is_view_safe_keepers, false), coalesce(p_is_view_stations, false),
           coalesce(p_is_view_smart_shelves, false), coalesce(p_is_view_desktop_readers, false),
           coalesce(p_is_view_acs, false), coalesce(p_is_view_librarian, false), coalesce(p_is_view_book_keeping, false),
           coalesce(p_is_view_reports, false), coalesce(p_is_view_kpi_analytic, false),
           coalesce(p_is_view_face_detect, false), coalesce(p_is_view_users, false), coalesce(p_is_view_settings, false)
    FROM public.auth_logins l WHERE l.id = p_login_id AND l.owner_id = p_owner_id
    ON CONFLICT (login_id) DO UPDATE SET
        is_view_monitoring = EXCLUDED.is_view_monitoring, is_view_eas = EXCLUDED.is_view_eas,
        is_view_safe_keepers = EXCLUDED.is_view_safe_keepers, is_view_stations = EXCLUDED.is_view_stations,
        is_view_smart_shelves = EXCLUDED.is_view_smart_shelves, is_view_desktop_readers = EXCLUDED.is_view_desktop_readers,
        is_view_acs = EXCLUDED.is_view_acs, is_view_librarian = EXCLUDED.is_view_librarian,
        is_view_book_keeping = EXCLUDED.is_view_book_keeping, is_view_reports = EXCLUDED.is_view_reports,
        is_view_kpi_analytic = EXCLUDED.is_view_kpi_analytic, is_view_face_detect = EXCLUDED.is_view_face_detect,
        is_view_users = EXCLUDED.is_view_users, is_view_settings = EXCLUDED.is_view_settings;
$$;

-- The settings modifies: each writes the login's row (adding it when the login has none), for a
-- login of the given owner only.
CREATE OR REPLACE FUNCTION public.prop_ais_modify(p_login_id integer, p_owner_id uuid, p_server_address text,
    p_server_port integer, p_server_login text, p_server_password text, p_days_to_return_count integer,
    p_books_db text, p_location_code text, p_institution_id text, p_is_age_control_enabled boolean,
    p_is_only_one_prolong boolean, p_is_check_debts boolean, p_is_allow_take_if_debts boolean,
    p_is_allow_return_if_debts boolean, p_is_auth_required boolean, p_is_use_file_log boolean, p_is_use_sip2 boolean)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.prop_ais (login_id, server_address, server_port, server_login, server_password,
        days_to_return_count, books_db, location_code, institution_id, is_age_control_enabled, is_only_one_prolong,
        is_check_debts, is_allow_take_if_debts, is_allow_return_if_debts, is_auth_required, is_use_file_log, is_use_sip2)
    SELECT l.id, p_server_address, p_server_port, p_server_login, p_server_password,
           coalesce(p_days_to_return_count, 0), p_books_db, p_location_code, p_institution_id,
           coalesce(p_is_age_control_enabled, false), coalesce(p_is_only_one_prolong, false),
           coalesce(p_is_check_debts, false), coalesce(p_is_allow_take_if_debts, false),
           coalesce(p_is_allow_return_if_debts, false), coalesce(p_is_auth_required, false),
           coalesce(p_is_use_file_log, false), coalesce(p_is_use_sip2, false)
    FROM public.auth_logins l WHERE l.id = p_login_id AND l.owner_id = p_owner_id
    ON CONFLICT (login_id) DO UPDATE SET
        server_address = EXCLUDED.server_address, server_port = EXCLUDED.server_port,
        server_login = EXCLUDED.server_login, server_password = EXCLUDED.server_password,
        days_to_return_count = EXCLUDED.days_to_return_count, books_db = EXCLUDED.books_db,
        location_code = EXCLUDED.location_code, institution_id = EXCLUDED.institution_id,
        is_age_control_enabled = EXCLUDED.is_age_control_enabled, is_only_one_prolong = EXCLUDED.is_only_one_prolong,
        is_check_debts = EXCLUDED.is_check_debts, is_allow_take_if_debts = EXCLUDED.is_allow_take_if_debts,
        is_allow_return_if_debts = EXCLUDED.is_allow_return_if_debts, is_auth_required = EXCLUDED.is_auth_required,
        is_use_file_log = EXCLUDED.is_use_file_log, is_use_sip2 = EXCLUDED.is_use_sip2;
$$;

CREATE OR REPLACE FUNCTION public.prop_common_modify(p_login_id integer, p_owner_id uuid, p_is_use_send_char boolean,
    p_is_use_eas_alarms boolean, p_is_ignore_dm_card_type boolean, p_receipt_width double precision, p_is_use_eas boolean)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.prop_commons (login_id, is_use_send_char, is_use_eas_alarms, is_ignore_dm_card_type,
                                     receipt_width, is_use_eas)
    SELECT l.id, coalesce(p_is_use_send_char, false), coalesce(p_is_use_eas_alarms, false),
           coalesce(p_is_ignore_dm_card_type, false), p_receipt_width, coalesce(p_is_use_eas, false)
    FROM public.auth_logins l WHERE l.id = p_login_id AND l.owner_id = p_owner_id
    ON CONFLICT (login_id) DO UPDATE SET
        is_use_send_char = EXCLUDED.is_use_send_char, is_use_eas_alarms = EXCLUDED.is_use_eas_alarms,
        is_ignore_dm_card_type = EXCLUDED.is_ignore_dm_card_type, receipt_width = EXCLUDED.receipt_width,
        is_use_eas = EXCLUDED.is_use_eas;
$$;

CREATE OR REPLACE FUNCTION public.prop_email_modify(p_login_id integer, p_owner_id uuid, p_is_use_email_sender boolean,
    p_smtp_server_address text, p_smtp_server_port integer, p_sender_address text, p_is_use_ssl boolean,
    p_sender_login text, p_sender_password text, p_email_subject text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.prop_emails (login_id, is_use_email_sender, smtp_server_address, smtp_server_port,
                                    sender_address, is_use_ssl, sender_login, sender_password, email_subject)
    SELECT l.id, coalesce(p_is_use_email_sender, false), p_smtp_server_address, p_smtp_server_port, p_sender_address,
           coalesce(p_is_use_ssl, false), p_sender_login, p_sender_password, p_email_subject
    FROM public.auth_logins l WHERE l.id = p_login_id AND l.owner_id = p_owner_id
    ON CONFLICT (login_id) DO UPDATE SET
        is_use_email_sender = EXCLUDED.is_use_email_sender, smtp_server_address = EXCLUDED.smtp_server_address,
        smtp_server_port = EXCLUDED.smtp_server_port, sender_address = EXCLUDED.sender_address,
        is_use_ssl = EXCLUDED.is_use_ssl, sender_login = EXCLUDED.sender_login,
        sender_password = EXCLUDED.sender_password, email_subject = EXCLUDED.email_subject;
$$;

CREATE OR REPLACE FUNCTION public.prop_face_detect_modify(p_login_id integer, p_owner_id uuid, p_camera_id integer,
    p_camera_address text, p_registrator_address text, p_registrator_port integer, p_camera_channel integer,
    p_registrator_login text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.prop_face_detects (login_id, camera_id, camera_address, registrator_address, registrator_port,
                                          camera_channel, registrator_login)
    SELECT l.id, p_camera_id, p_camera_address, p_registrator_address, p_registrator_port, p_camera_channel,
           p_registrator_login
    FROM public.auth_logins l WHERE l.id = p_login_id AND l.owner_id = p_owner_id
    ON CONFLICT (login_id) DO UPDATE SET
        camera_id = EXCLUDED.camera_id, camera_address = EXCLUDED.camera_address,
        registrator_address = EXCLUDED.registrator_address, registrator_port = EXCLUDED.registrator_port,
        camera_channel = EXCLUDED.camera_channel, registrator_login = EXCLUDED.registrator_login;
$$;

CREATE OR REPLACE FUNCTION public.prop_proxy_modify(p_login_id integer, p_owner_id uuid, p_is_use_proxy boolean,
    p_proxy_address text, p_proxy_port integer, p_is_auth_required boolean, p_proxy_login text, p_proxy_password text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.prop_proxy_servers (login_id, is_use_proxy, proxy_address, proxy_port, is_auth_required,
                                           proxy_login, proxy_password)
    SELECT l.id, p_is_use_proxy, p_proxy_address, p_proxy_port, p_is_auth_required, p_proxy_login, p_proxy_password
    FROM public.auth_logins l WHERE l.id = p_login_id AND l.owner_id = p_owner_id
    ON CONFLICT (login_id) DO UPDATE SET
        is_use_proxy = EXCLUDED.is_use_proxy, proxy_address = EXCLUDED.proxy_address,
        proxy_port = EXCLUDED.proxy_port, is_auth_required = EXCLUDED.is_auth_required,
        proxy_login = EXCLUDED.proxy_login, proxy_password = EXCLUDED.proxy_password;
$$;

-- Turns the anti-theft (EAS) bit on or off in the login's common settings.
CREATE OR REPLACE FUNCTION public.prop_eas_modify(p_is_use_eas boolean, p_login_id integer)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.prop_commons (login_id, is_use_send_char, is_use_eas_alarms, is_ignore_dm_card_type, is_use_eas)
    SELECT l.id, false, false, false, coalesce(p_is_use_eas, false)
    FROM public.auth_logins l WHERE l.id = p_login_id
    ON CONFLICT (login_id) DO UPDATE SET is_use_eas = EXCLUDED.is_use_eas;
$$;
